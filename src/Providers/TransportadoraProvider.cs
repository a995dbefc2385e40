using ApiMercos.Requests;
using ApiMercos.Responses;
using Entity;
using Newtonsoft.Json;
using System.Net.Http;
using System.Text;
using Util.Extensions;

namespace ApiMercos.Providers
{
    public class TransportadoraProvider : Api
    {
        public TransportadoraProvider()
        {
        }

        /// <summary>
        /// Faz o POST das Transportadoras para a API da Mercos
        /// </summary>
        /// <returns>TransportadoraResponse: id de Transportadora originado da Mercos</returns>
        public TransportadoraResponse insertTransportadora(TransportadoraRequest transportadora)
        {
            StringBuilder uriPost = new StringBuilder(TransportadoraRequest.transportadoraUri);

            TransportadoraResponse transportadoraResponse = requestPost<TransportadoraResponse, TransportadoraRequest>(HttpMethod.Post, uriPost, transportadora);
            transportadoraResponse.validResponse("Transportadora: " + transportadora.nome);
            return transportadoraResponse;
        }

        /// <summary>
        /// Faz o PUT das Transportadoras para a API da Mercos
        /// </summary>
        /// <returns>TransportadoraResponse: id de Transportadora originado da Mercos</returns>
        public TransportadoraResponse putTransportadora(TransportadoraRequest transportadora)
        {
            StringBuilder uriPut = new StringBuilder(TransportadoraRequest.transportadoraUri);
            addUriPostPut(uriPut, transportadora.id.ToString());

            TransportadoraResponse transportadoraResponse = requestPut<TransportadoraResponse, TransportadoraRequest>(HttpMethod.Put, uriPut, transportadora);
            transportadoraResponse.validResponse("Transportadora: " + transportadora.nome);
            return transportadoraResponse;
        }
    }
}
