/*
 * Builds the body that creates a custom order status on version-1 pedidos/status, carrying only a
 * name taken from the view model's SituacaoNome.
 */
using Entity.Models.View.MercosViewModels;
using System;

namespace ApiMercos.Requests
{
    [Serializable()]
    public class StatusPedidoCustomizadoRequest : ModelBaseMercos
    {
        public static string statusCustomizadoPedidoUri = Api.URL + Api.VERSAO_1 + "pedidos/status";
        public string nome { get; set; }


        public static StatusPedidoCustomizadoRequest create(SituacaoMovimentoMercosViewModel situacaoMovimento)
        {
            var ret = new StatusPedidoCustomizadoRequest();
            ret.nome = situacaoMovimento.SituacaoNome;

            return ret;
        }
    }
}
