/*
 * Turns a local Financeiro_Conta into a receivable title for the API's version-1 titulos resource.
 * The caller supplies the remote customer id and the document number. Only numero_documento,
 * valor, data_vencimento, observacao, cliente_id and excluido are marked DataMember, so
 * installment, payment, order and PDF fields are not written by a DataContract-aware serializer.
 */
using Entity;
using System;
using System.Runtime.Serialization;
using Util.Extensions;

namespace ApiMercos.Requests
{
    [Serializable()]
    [DataContract()]
    public class FinanceiroContaRequest : ModelBaseMercos
    {
        public static string financeiroContaUri = Api.URL + Api.VERSAO_1 + "titulos";
        public int id { get; set; }
        [DataMember()]
        public string numero_documento { get; set; }
        [DataMember()]
        public decimal valor { get; set; }
        public int numero_parcela { get; set; }
        [DataMember()]
        public DateTime data_vencimento { get; set; }
        public DateTime data_pagamento { get; set; }
        [DataMember()]
        public string observacao { get; set; }
        [DataMember()]
        public int cliente_id { get; set; }
        public int pedido_id { get; set; }
        public string link_pdf { get; set; }
        public string arquivo_pdf { get; set; }
        [DataMember()]
        public bool excluido { get; set; }

        /// <summary>
        /// Instance method that ignores its own object and returns a new one; the document number
        /// is capped at 18 through formatMaxLenght, while Descricao is copied with no cap.
        /// </summary>
        public FinanceiroContaRequest createFinanceiroContaRequest(Financeiro_Conta financeiroConta, int cliente_id, string numero_doc)
        {
            var ret = new FinanceiroContaRequest();
            ret.id = financeiroConta.IdMercos;
            ret.numero_documento = numero_doc.formatMaxLenght(18);
            ret.valor = financeiroConta.Valor_Final;
            ret.data_vencimento = financeiroConta.Vencimento;
            ret.observacao = financeiroConta.Descricao;
            ret.cliente_id = cliente_id;
            // A title that is settled or renegotiated is also sent as deleted, not only one whose
            // status is apagado.
            ret.excluido = financeiroConta.Status.isApagado() || financeiroConta.isQuitadoOrRenegociado();

            return ret;
        }
    }
}
