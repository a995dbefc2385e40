/*
 * Builds a billing record for the API's version-1 faturamento resource from a local Movimento. It
 * has no DataContract, so every public property is part of the payload.
 */
using Entity;
using System;

namespace ApiMercos.Requests
{
    [Serializable()]
    public class FaturamentoRequest : ModelBaseMercos
    {
        public static string faturamentoUri = Api.URL + Api.VERSAO_1 + "faturamento";
        public int pedido_id { get; set; }
        public decimal valor_faturado { get; set; }
        public DateTime data_faturamento { get; set; }
        public string numero_nf { get; set; }
        public string informacoes_adicionais { get; set; }

        /// <summary>
        /// The billed amount comes from the caller rather than from the movement. The date is taken
        /// from EfetivadoFinanceiroData.
        /// </summary>
        public FaturamentoRequest create(Movimento movimento, decimal valorFaturamento)
        {
            var ret = new FaturamentoRequest();
            ret.pedido_id = movimento.IdMercos;
            ret.valor_faturado = valorFaturamento;
            ret.data_faturamento = movimento.EfetivadoFinanceiroData;

            ret.numero_nf = movimento.getSerieAndNumeroNotaOrSequencia();
            // For example, a Sequencia of 42 becomes "Seq 42".
            ret.informacoes_adicionais = string.Format("Seq {0}", movimento.Sequencia);

            return ret;
        }
    }
}
