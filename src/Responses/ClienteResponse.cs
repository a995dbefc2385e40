/*
 * A customer record as returned by the API. It mirrors the fields sent by ClienteRequest, reusing
 * the same email, phone and contact entity types, and adds ultima_alteracao, the remote side's
 * last-change timestamp. It carries no DataContract, so every public property takes part in
 * (de)serialization.
 */
using ApiMercos.Requests.Entity;
using System;
using System.Collections.Generic;

namespace ApiMercos.Responses
{
    public class ClienteResponse : BaseResponse
    {
        public int id { get; set; }
        public string razao_social { get; set; }
        public string nome_fantasia { get; set; }
        public string tipo { get; set; }
        public string cnpj { get; set; }
        public string inscricao_estadual { get; set; }
        public string rua { get; set; }
        public string numero { get; set; }
        public string complemento { get; set; }
        public string cep { get; set; }
        public string bairro { get; set; }
        public string cidade { get; set; }
        public string estado { get; set; }
        public string observacao { get; set; }
        public List<ClienteEmailRequest> emails { get; set; }
        public List<ClienteTelefoneRequest> telefones { get; set; }
        public List<ClienteContatoRequest> contatos { get; set; }

        public bool excluido { get; set; }
        public DateTime ultima_alteracao { get; set; }
    }
}
