/*
 * Cli_For holds the record that the example program sends as a client and the tests also send as a
 * carrier, together with a list of Cli_For_Contato entries. The constructor sets every string to
 * empty and Contatos to an empty list, so readers need no null checks unless a caller assigns null
 * later. Cli_For_Contato starts its name, e-mail and phone empty in the same way.
 */
using System.Collections.Generic;
using System.Linq;

namespace Entity
{
    public class Cli_For
    {
        public int IdMercos { get; set; }
        public string Nome { get; set; }
        public string Fantasia { get; set; }
        public string FisicaJuridica { get; set; }
        public string CNPJ { get; set; }
        public string Inscricao { get; set; }
        public string Endereco { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string CEP { get; set; }
        public string Bairro { get; set; }
        public string Cidade { get; set; }
        public string UF { get; set; }
        public string Obs { get; set; }
        public string Email { get; set; }
        public string Fone1 { get; set; }
        public string Fone2 { get; set; }
        public StatusRegistro Status { get; set; }
        public bool Inativo { get; set; }
        public List<Cli_For_Contato> Contatos { get; set; }

        /// <summary>
        /// Keeps only the digits, so "89010-000" gives "89010000". CEP must not be null here,
        /// because Where would then throw ArgumentNullException.
        /// </summary>
        public string getFormatCEP => new string(CEP.Where(char.IsDigit).ToArray());

        public Cli_For()
        {
            Nome = Fantasia = FisicaJuridica = CNPJ = Inscricao = Endereco = Numero = Complemento = CEP = Bairro = Cidade = UF = Obs = Email = Fone1 = Fone2 = string.Empty;
            Contatos = new List<Cli_For_Contato>();
        }
    }

    public class Cli_For_Contato
    {
        public string Nome { get; set; }
        public StatusRegistro Status { get; set; }
        public string Email { get; set; }
        public string Telefone { get; set; }

        public Cli_For_Contato()
        {
            Nome = Email = Telefone = string.Empty;
        }
    }
}
