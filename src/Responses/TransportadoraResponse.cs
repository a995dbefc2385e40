/*
 * A carrier as returned by the API. It mirrors TransportadoraRequest, reuses
 * ClienteTelefoneRequest for its phones and adds the last-change timestamp ultima_alteracao.
 */
using ApiMercos.Requests.Entity;
using System;
using System.Collections.Generic;

namespace ApiMercos.Responses
{
    public class TransportadoraResponse : BaseResponse
    {
        public int id { get; set; }
        public string nome { get; set; }
        public string cidade { get; set; }
        public string estado { get; set; }
        public string informacoes_adicionais { get; set; }
        public List<ClienteTelefoneRequest> telefones { get; set; }
        public bool excluido { get; set; }
        public DateTime ultima_alteracao { get; set; }
    }
}
