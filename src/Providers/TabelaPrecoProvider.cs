/*
 * Sends price-table calls through the inherited Api helpers, each starting from
 * TabelaPrecoRequest.tabelaPrecoUri and returning a typed TabelaPrecoResponse.
 */
using ApiMercos.Requests;
using ApiMercos.Responses;
using Entity;
using System.Net.Http;
using System.Text;

namespace ApiMercos.Providers
{
    public class TabelaPrecoProvider : Api
    {
        public TabelaPrecoProvider() : base()
        { }

        /// <summary>
        /// Posts to the bare base URI with no id appended, then hands the response to validResponse
        /// with a label built from the table's nome.
        /// </summary>
        public TabelaPrecoResponse insertTabelaPreco(TabelaPrecoRequest tabelaPreco)
        {
            StringBuilder uri = new StringBuilder(TabelaPrecoRequest.tabelaPrecoUri);
            TabelaPrecoResponse responseTabelaPreco = requestPost<TabelaPrecoResponse, TabelaPrecoRequest>(HttpMethod.Post, uri, tabelaPreco);

            responseTabelaPreco.validResponse("Tabela Preço: " + tabelaPreco.nome);
            return responseTabelaPreco;
        }

        public TabelaPrecoResponse putTabelaPreco(TabelaPrecoRequest tabelaPreco)
        {
            StringBuilder uri = new StringBuilder(TabelaPrecoRequest.tabelaPrecoUri);
            // The request's own id goes into the URI, so it has to be set before an update is
            // sent.
            addUriPostPut(uri, tabelaPreco.id.ToString());
            TabelaPrecoResponse responseTabelaPreco = requestPut<TabelaPrecoResponse, TabelaPrecoRequest>(HttpMethod.Put, uri, tabelaPreco);

            responseTabelaPreco.validResponse("Tabela Preço: " + tabelaPreco.nome);
            return responseTabelaPreco;
        }

        public TabelaPrecoResponse getTabelaPrecoMercos(TabelaPreco tabelaPreco)
        {
            StringBuilder uri = new StringBuilder(TabelaPrecoRequest.tabelaPrecoUri);
            // Looks the table up by the IdMercos of the local TabelaPreco entity, and unlike
            // insert and update returns the response without calling validResponse.
            addUriGet(uri, tabelaPreco.IdMercos.ToString());
            return requestGet<TabelaPrecoResponse>(HttpMethod.Get, uri);
        }
    }
}
