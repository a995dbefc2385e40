/*
 * Turns a local Cli_For customer into the payload for the API's version-1 clientes resource. Most
 * text fields pass through formatMaxLenght with a per-field cap. Emails, phones and contacts
 * become nested lists of the shared request entity types. Only members marked DataMember are
 * written by a DataContract-aware serializer, so id, suframa and the block, segment, credit and
 * extras fields stay local.
 */
using ApiMercos.Requests.Entity;
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Util.Extensions;

namespace ApiMercos.Requests
{
    [Serializable()]
    [DataContract()]
    public class ClienteRequest : ModelBaseMercos
    {
        public static string clienteUri = Api.URL + Api.VERSAO_1 + "clientes";
        /// <summary>
        /// Holds only the query parameter name, alterado_apos; it carries no value of its own.
        /// </summary>
        public static string clienteParameterUri = "alterado_apos";
        public int id { get; set; }
        [DataMember()]
        public string razao_social { get; set; }
        [DataMember()]
        public string nome_fantasia { get; set; }
        [DataMember()]
        public string tipo { get; set; }
        [DataMember()]
        public string cnpj { get; set; }
        [DataMember()]
        public string inscricao_estadual { get; set; }
        public string suframa { get; set; }
        [DataMember()]
        public string rua { get; set; }
        [DataMember()]
        public string numero { get; set; }
        [DataMember()]
        public string complemento { get; set; }
        /// <summary>
        /// Omitted from output while null, which is the case whenever the source CEP is shorter
        /// than 8 characters.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string cep { get; set; }
        [DataMember()]
        public string bairro { get; set; }
        [DataMember()]
        public string cidade { get; set; }
        [DataMember()]
        public string estado { get; set; }
        [DataMember()]
        public string observacao { get; set; }
        /// <summary>
        /// The three lists below are omitted only while null: emails stays null without an email
        /// and contatos stays null without contacts, but telefones is always created.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public List<ClienteEmailRequest> emails { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public List<ClienteTelefoneRequest> telefones { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public List<ClienteContatoRequest> contatos { get; set; }
        public string nome_excecao_fiscal { get; set; }
        public int segmento_id { get; set; }
        public int rede_id { get; set; }
        public bool bloqueado_b2b { get; set; }
        public bool bloqueado { get; set; }
        public int motivo_bloqueio_id { get; set; }
        [DataMember()]
        public bool excluido { get; set; }
        public List<string> enderecos_adicionais { get; set; }
        public decimal limite_credito_disponivel { get; set; }
        public decimal limite_credito_total { get; set; }
        public List<string> extras { get; set; }

        /// <summary>
        /// Instance method that ignores its own object and builds a new one. Cliente.CEP, UF and
        /// Contatos are read directly, so they must not be null here.
        /// </summary>
        public ClienteRequest createClienteRequest(Cli_For cliente)
        {
            var ret = new ClienteRequest();
            ret.id = cliente.IdMercos;
            ret.razao_social = cliente.Nome.formatMaxLenght(100);
            ret.nome_fantasia = cliente.Fantasia.formatMaxLenght(100);
            // The person type is copied with no cap applied.
            ret.tipo = cliente.FisicaJuridica;
            ret.cnpj = cliente.CNPJ.formatMaxLenght(18);
            ret.inscricao_estadual = cliente.Inscricao.formatMaxLenght(30);
            ret.rua = cliente.Endereco.formatMaxLenght(100);
            ret.numero = cliente.Numero.formatMaxLenght(100);
            ret.complemento = cliente.Complemento.formatMaxLenght(50);

            // An 8-character CEP, such as 12345678, is sent as is. A longer one, such as the
            // 9-character 12345-678, is sent as getFormatCEP instead. Anything shorter leaves cep
            // null, so it is left out of the output.
            if (cliente.CEP.Length.Equals(8))
                ret.cep = cliente.CEP;
            else if (cliente.CEP.Length > 8)
                ret.cep = cliente.getFormatCEP;

            ret.bairro = cliente.Bairro.formatMaxLenght(30);
            ret.cidade = cliente.Cidade.formatMaxLenght(50);
            // Upper-cased before the 2-character cap.
            ret.estado = cliente.UF.ToUpper().formatMaxLenght(2);
            ret.observacao = cliente.Obs.formatMaxLenght(500);
            // An inactive customer is flagged as deleted on the remote side, just like one whose
            // status is apagado.
            ret.excluido = cliente.Status.isApagado() || cliente.Inativo;

            if (cliente.Email.isNotEmpty())
            {
                var email = cliente.Email.Split(';').ToList();
                ret.emails = new List<ClienteEmailRequest>();

                foreach (var item in email)
                {
                    var emailNew = new ClienteEmailRequest();
                    emailNew.email = item.formatMaxLenght(75);
                    ret.emails.Add(emailNew);
                }
            }

            // Created even when both phones are empty, so an empty list is still sent rather than
            // being omitted.
            ret.telefones = new List<ClienteTelefoneRequest>();
            if (cliente.Fone1.isNotEmpty())
                ret.telefones.Add(new ClienteTelefoneRequest() { numero = cliente.Fone1.formatMaxLenght(30) });

            if (cliente.Fone2.isNotEmpty())
                ret.telefones.Add(new ClienteTelefoneRequest() { numero = cliente.Fone2.formatMaxLenght(30) });

            // Contacts whose status is apagado are still sent, carrying excluido set to true so
            // the remote side can drop them.
            if (cliente.Contatos.Any())
            {
                ret.contatos = new List<ClienteContatoRequest>();

                foreach (var contato in cliente.Contatos)
                {
                    var contatoNew = new ClienteContatoRequest();
                    contatoNew.nome = contato.Nome.formatMaxLenght(50);
                    contatoNew.excluido = contato.Status.isApagado();

                    // A contact's Email is used whole, not split on semicolons the way the
                    // customer's Email is.
                    if (contato.Email.isNotEmpty())
                        contatoNew.emails = new List<ClienteEmailRequest>() { new ClienteEmailRequest() { email = contato.Email.formatMaxLenght(75) } };

                    if (contato.Telefone.isNotEmpty())
                        contatoNew.telefones = new List<ClienteTelefoneRequest>() { new ClienteTelefoneRequest() { numero = contato.Telefone.formatMaxLenght(30) } };

                    ret.contatos.Add(contatoNew);
                }
            }

            return ret;
        }
    }
}
