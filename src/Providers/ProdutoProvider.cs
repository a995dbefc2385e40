/*
 * Sends products to the Mercos API and reads changed products back, using the request helpers
 * inherited from Api. Insert posts to ProdutoRequest.produtoUri. Update appends the product id to
 * that URI. Both check the response with validResponse, labelled with the product name.
 * getProdutoMercos gathers all products changed since a date. While the API flags a page as
 * limited, it requests more pages starting from the last ultima_alteracao.
 */
using ApiMercos.Requests;
using ApiMercos.Responses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using Util.Extensions;

namespace ApiMercos.Providers
{
    public class ProdutoProvider : Api
    {
        public ProdutoProvider()
        {
        }

        /// <summary>
        /// Faz o POST dos produtos para a API da Mercos
        /// </summary>
        /// <returns>ProdutoResponse: id de produto originado da Mercos</returns>
        public ProdutoResponse insertProduto(ProdutoRequest produto)
        {
            StringBuilder uriPost = new StringBuilder(ProdutoRequest.produtoUri);

            ProdutoResponse produtoResponse = requestPost<ProdutoResponse, ProdutoRequest>(HttpMethod.Post, uriPost, produto);
            produtoResponse.validResponse("Produto: " + produto.nome);
            return produtoResponse;
        }

        /// <summary>
        /// Faz o PUT dos produtos para a API da Mercos
        /// </summary>
        /// <returns>ProdutoResponse: id de produto originado da Mercos</returns>
        public ProdutoResponse putProduto(ProdutoRequest produto)
        {
            StringBuilder uriPut = new StringBuilder(ProdutoRequest.produtoUri);
            // ProdutoRequest.id has no DataMember attribute, so the URI is the only place the id
            // reaches the API.
            addUriPostPut(uriPut, produto.id.ToString());

            ProdutoResponse produtoResponse = requestPut<ProdutoResponse, ProdutoRequest>(HttpMethod.Put, uriPut, produto);
            produtoResponse.validResponse("Produto: " + produto.nome);
            return produtoResponse;
        }

        public List<ProdutoResponse> getProdutoMercos(DateTime dataAjuste)
        {
            StringBuilder uriGetAll = createUriProdutoGetAll(dataAjuste);

            List<ProdutoResponse> listProdutoResponse = requestGetlist<ProdutoResponse>(HttpMethod.Get, uriGetAll);
            // Further pages are requested only when the first page is non-empty and its first item
            // has a non-zero MeusPedidosLimitouRegistro.
            if (listProdutoResponse.Any() && listProdutoResponse.First().MeusPedidosLimitouRegistro.isNotZero())
            {
                List<ProdutoResponse> listProdutoGet;
                // Example: a flagged first page ending at T7 leads to a request from T7; a second
                // page whose first item has a zero flag is appended, and the loop stops there.
                DateTime ultima_alteracao = listProdutoResponse[(listProdutoResponse.Count - 1)].ultima_alteracao;
                do
                {
                    listProdutoGet = requestGetlist<ProdutoResponse>(HttpMethod.Get, createUriProdutoGetAll(ultima_alteracao));
                    listProdutoResponse.AddRange(listProdutoGet);

                    // A follow-up page with no items makes indexing Count - 1 and calling First
                    // throw.
                    ultima_alteracao = listProdutoGet[(listProdutoGet.Count - 1)].ultima_alteracao;
                }
                while (listProdutoGet.First().MeusPedidosLimitouRegistro.isNotZero());
            }

            return listProdutoResponse;
        }

        private StringBuilder createUriProdutoGetAll(DateTime dataAjuste)
        {
            StringBuilder uriGetAll = new StringBuilder(ProdutoRequest.produtoUri);
            // produtoParameterUri is alterado_apos, so the URI asks for products changed after the
            // formatted date.
            addUriGetAll(uriGetAll, ProdutoRequest.produtoParameterUri, dataAjuste.toStringFormatURL());

            return uriGetAll;
        }
    }
}
