/*
 * Sends product prices to the Mercos API and reads changed prices back, through the request
 * helpers inherited from Api. Insert posts to produtoPrecoUri, and update appends the price's id
 * to it. Both pass the response to validResponse, labelled with the price value and the product
 * id. getPrecosMercos collects every price changed since a date. It repeats its request while a
 * page's first item carries a non-zero MeusPedidosLimitouRegistro, building each page's URI with
 * createUriProdutoPrecoGetAll.
 */
using ApiMercos.Requests;
using ApiMercos.Responses;
using Entity;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using Util.Extensions;

namespace ApiMercos.Providers
{
    public class ProdutoPrecoProvider : Api
    {
        public ProdutoPrecoProvider()
        {
        }

        /// <summary>
        /// Faz o POST dos precos para a API da Mercos
        /// </summary>
        /// <returns>ProdutoPrecoResponse: id de ProdutoPreco originado da Mercos</returns>
        public ProdutoPrecoResponse insertProdutoPreco(ProdutoPrecoRequest produtoPreco)
        {
            StringBuilder uriPost = new StringBuilder(ProdutoPrecoRequest.produtoPrecoUri);

            ProdutoPrecoResponse produtoPrecoResponse = requestPost<ProdutoPrecoResponse, ProdutoPrecoRequest>(HttpMethod.Post, uriPost, produtoPreco);
            // The label passed to validResponse names both the price and its product, since a
            // price alone does not identify the record.
            produtoPrecoResponse.validResponse("Preço: " + produtoPreco.preco + " do produto: " +produtoPreco.produto_id);
            return produtoPrecoResponse;
        }

        /// <summary>
        /// Faz o PUT dos precos para a API da Mercos
        /// </summary>
        /// <returns>ProdutoPrecoResponse: id de ProdutoPreco originado da Mercos</returns>
        public ProdutoPrecoResponse putProdutoPreco(ProdutoPrecoRequest produtoPreco)
        {
            StringBuilder uriPut = new StringBuilder(ProdutoPrecoRequest.produtoPrecoUri);
            // The id in the URI must be the Mercos id of an existing price record.
            addUriPostPut(uriPut, produtoPreco.id.ToString());

            ProdutoPrecoResponse produtoPrecoResponse = requestPut<ProdutoPrecoResponse, ProdutoPrecoRequest>(HttpMethod.Put, uriPut, produtoPreco);
            produtoPrecoResponse.validResponse("Preço: " + produtoPreco.preco + " do produto: " + produtoPreco.produto_id);
            return produtoPrecoResponse;
        }

        public List<ProdutoPrecoResponse> getPrecosMercos(DateTime dataAjuste)
        {
            StringBuilder uriGetAll = createUriProdutoPrecoGetAll(dataAjuste);

            List<ProdutoPrecoResponse> listProdutoPrecoResponse = requestGetlist<ProdutoPrecoResponse>(HttpMethod.Get, uriGetAll);
            // An empty first page, or one whose first item has a zero flag, is returned as is with
            // no further requests.
            if (listProdutoPrecoResponse.Any() && listProdutoPrecoResponse.First().MeusPedidosLimitouRegistro.isNotZero())
            {
                List<ProdutoPrecoResponse> listProdutoPrecoGet;
                // Each next request uses the last item's ultima_alteracao. Example: a flagged page
                // of 4 followed by a page of 1 with a zero flag returns 5 prices.
                DateTime ultima_alteracao = listProdutoPrecoResponse[(listProdutoPrecoResponse.Count - 1)].ultima_alteracao;
                do
                {
                    listProdutoPrecoGet = requestGetlist<ProdutoPrecoResponse>(HttpMethod.Get, createUriProdutoPrecoGetAll(ultima_alteracao));
                    listProdutoPrecoResponse.AddRange(listProdutoPrecoGet);

                    // Every follow-up page must hold at least one item; indexing Count - 1 and
                    // calling First throw on an empty list.
                    ultima_alteracao = listProdutoPrecoGet[(listProdutoPrecoGet.Count - 1)].ultima_alteracao;
                }
                while (listProdutoPrecoGet.First().MeusPedidosLimitouRegistro.isNotZero());
            }

            return listProdutoPrecoResponse;
        }

        private StringBuilder createUriProdutoPrecoGetAll(DateTime dataAjuste)
        {
            StringBuilder uriGetAll = new StringBuilder(ProdutoPrecoRequest.produtoPrecoUri);
            // produtoPrecoParameterUri names the date filter, and the date is formatted by
            // toStringFormatURL.
            addUriGetAll(uriGetAll, ProdutoPrecoRequest.produtoPrecoParameterUri, dataAjuste.toStringFormatURL());

            return uriGetAll;
        }
    }
}
