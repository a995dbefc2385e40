/*
 * Creates, updates and reads financial account entries in the Mercos API through the request
 * helpers inherited from Api. Both writes start from financeiroContaUri, and the update appends
 * the entry's id. Both writes check the response with validResponse, using a label built from
 * valor and cliente_id. The read looks up one entry by the IdMercos of a local Financeiro_Conta
 * and returns the response without that check.
 */
using ApiMercos.Requests;
using ApiMercos.Responses;
using Entity;
using Newtonsoft.Json;
using System.Net.Http;
using System.Text;
using Util.Extensions;

namespace ApiMercos.Providers
{
    public class FinanceiroContaProvider : Api
    {
        public FinanceiroContaProvider()
        {
        }

        /// <summary>
        /// Faz o POST dos financeiros para a API da Mercos
        /// </summary>
        /// <returns>FinanceiroContaResponse: id de FinanceiroConta originado da Mercos</returns>
        public FinanceiroContaResponse insertFinanceiroConta(FinanceiroContaRequest financeiroConta)
        {
            StringBuilder uriPost = new StringBuilder(FinanceiroContaRequest.financeiroContaUri);

            FinanceiroContaResponse financeiroContaResponse = requestPost<FinanceiroContaResponse, FinanceiroContaRequest>(HttpMethod.Post, uriPost, financeiroConta);
            // The label passed to validResponse combines the amount and the client id, which
            // identifies the entry being sent.
            financeiroContaResponse.validResponse("Financeiro conta de: " + financeiroConta.valor + " do cliente: " + financeiroConta.cliente_id);
            return financeiroContaResponse;
        }

        /// <summary>
        /// Faz o PUT dos financeiros para a API da Mercos
        /// </summary>
        /// <returns>FinanceiroContaResponse: id de FinanceiroConta originado da Mercos</returns>
        public FinanceiroContaResponse putFinanceiroConta(FinanceiroContaRequest financeiroConta)
        {
            StringBuilder uriPut = new StringBuilder(FinanceiroContaRequest.financeiroContaUri);
            // The id in the URI selects the entry to update, so it must be the Mercos id of an
            // existing one.
            addUriPostPut(uriPut, financeiroConta.id.ToString());

            FinanceiroContaResponse financeiroContaResponse = requestPut<FinanceiroContaResponse, FinanceiroContaRequest>(HttpMethod.Put, uriPut, financeiroConta);
            financeiroContaResponse.validResponse("Financeiro conta de: " + financeiroConta.valor + " do cliente: " + financeiroConta.cliente_id);
            return financeiroContaResponse;
        }

        public FinanceiroContaResponse getFinanceiroContaMercos(Financeiro_Conta financeiroConta)
        {
            StringBuilder uriGet = new StringBuilder(FinanceiroContaRequest.financeiroContaUri);
            addUriGet(uriGet, financeiroConta.IdMercos.ToString());

            // Returned as received, with no validResponse call, unlike the two write methods.
            return requestGet<FinanceiroContaResponse>(HttpMethod.Get, uriGet);
        }
    }
}
