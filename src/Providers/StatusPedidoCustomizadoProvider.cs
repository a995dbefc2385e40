/*
 * Creates custom order statuses and changes the status of an order in the Mercos API, using the
 * request helpers inherited from Api. The two methods work independently of each other. create
 * returns the new status response after validResponse. setStatusPedido posts the change and
 * validates only a response that is not null.
 */
using ApiMercos.Requests;
using ApiMercos.Responses;
using Entity;
using System.Net.Http;
using System.Text;
using Util.Extensions;

namespace ApiMercos.Providers
{
    public class StatusPedidoCustomizadoProvider : Api
    {
        public StatusPedidoCustomizadoProvider()
        {
        }

        /// <summary>
        /// Faz o POST dos Status Customizados de Pedido para a API da Mercos
        /// </summary>
        /// <param name="statusPedido">StatusPedidoCustomizadoRequest</param>
        /// <returns>StatusPedidoCustomizadoResponse: id de Status Customizado originado da Mercos</returns>
        public StatusPedidoCustomizadoResponse create(StatusPedidoCustomizadoRequest statusPedido)
        {
            StringBuilder uriPost = new StringBuilder(StatusPedidoCustomizadoRequest.statusCustomizadoPedidoUri);

            StatusPedidoCustomizadoResponse statusPedidoCustomizadoResponse = requestPost<StatusPedidoCustomizadoResponse, StatusPedidoCustomizadoRequest>(HttpMethod.Post, uriPost, statusPedido);
            statusPedidoCustomizadoResponse.validResponse("Status pedido customizado: " + statusPedido.nome);
            return statusPedidoCustomizadoResponse;
        }

        public void setStatusPedido(int idPedidoMercos, AlterarStatusPedidoMercosRequest request)
        {
            StringBuilder uriPost = new StringBuilder(AlterarStatusPedidoMercosRequest.alterarStatusUri);
            // The two appends must run in this order, giving alterarStatusUri, then the order's
            // Mercos id, then status; for id 42 the URI ends with 42 followed by status.
            addUriPostPut(uriPost, idPedidoMercos.ToString());
            addUriPostPut(uriPost, "status");

            // Because of ?., a null response skips validResponse; the method returns nothing
            // either way.
            requestPost<BaseResponse, AlterarStatusPedidoMercosRequest>(HttpMethod.Post, uriPost, request)?.validResponse("Status do pedido ID Mercos: " + idPedidoMercos);
        }
    }
}
