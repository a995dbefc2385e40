/*
 * A receivable title as returned by the API. It mirrors the fields that FinanceiroContaRequest
 * marks DataMember, plus the last-change timestamp ultima_alteracao.
 */
using System;

namespace ApiMercos.Responses
{
    public class FinanceiroContaResponse : BaseResponse
    {
        public int id { get; set; }
        public string numero_documento { get; set; }
        public decimal valor { get; set; }
        public DateTime data_vencimento { get; set; }
        public string observacao { get; set; }
        public int cliente_id { get; set; }
        public bool excluido { get; set; }
        public DateTime ultima_alteracao { get; set; }
    }
}
