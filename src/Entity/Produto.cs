/*
 * Product data whose Codigo, Nome, NCM and Obs start empty rather than null, and
 * getCodigo_PadraoFilial returns Codigo unchanged. The numeric fields are decimals, so
 * Estoque_Atual, Peso_Bruto and Comissao_Perc start at zero.
 */
namespace Entity
{
    public class Produto
    {
        public int IdMercos { get; set; }
        public string Codigo { get; set; }
        public string Nome { get; set; }
        public decimal Comissao_Perc { get; set; }
        public decimal Estoque_Atual { get; set; }
        public decimal Peso_Bruto { get; set; }
        public string NCM { get; set; }
        public string Obs { get; set; }
        public StatusRegistro Status { get; set; }
        public bool SincronizaWeb { get; set; }
        public bool Inativo { get; set; }
        public bool Fracionado { get; set; }

        public string getCodigo_PadraoFilial => Codigo;

        public Produto()
        {
            Codigo = Nome = NCM = Obs = string.Empty;
        }
    }
}
