using ApiMercos.Requests;
using ApiMercos.Responses;
using System.Net.Http;
using System.Text;
using Util.Extensions;

namespace ApiMercos.Providers
{
    public class FaturamentoProvider : Api
    {
        public FaturamentoProvider()
        {
        }

        /// <summary>
        /// Faz o POST de Faturamento na API da Mercos
        /// </summary>
        /// <param name="faturamentoRequest">Request a ser enviada</param>
        /// <returns>Resposta da API da Mercos</returns>
        public BaseResponse post(FaturamentoRequest faturamentoRequest)
        {
            StringBuilder uriPost = new StringBuilder(FaturamentoRequest.faturamentoUri);

            BaseResponse response = requestPost<BaseResponse, FaturamentoRequest>(HttpMethod.Post, uriPost, faturamentoRequest);
            response.validResponse("Pedido ID Mercos: " + faturamentoRequest.pedido_id);

            return response;
        }
    }
}
