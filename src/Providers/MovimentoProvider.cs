/*
 * Reads movements from the Mercos API, either a single one by its Mercos id or every movement
 * changed since a date. The list read fetches a first page. While the API flags a page as limited,
 * it keeps requesting from the last ultima_alteracao seen and appends each page to one list. URIs
 * come from two private builders based on MovimentoRequest.movimentoUri. Nothing is written, and
 * no response goes through validResponse.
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
    public class MovimentoProvider : Api
    {
        public MovimentoProvider()
        {
        }

        /// <summary>
        /// Faz o GET de um movimento da Mercos
        /// </summary>
        /// <returns>Retorna o Movimento da Mercos</returns>
        public MovimentoResponse getMovimento(int idMovimentoMercos)
        {
            StringBuilder uriGet = createUriMovimentoGet(idMovimentoMercos);

            MovimentoResponse movimentoResponse = requestGet<MovimentoResponse>(HttpMethod.Get, uriGet);
            return movimentoResponse;
        }

        /// <summary>
        /// Faz o GET dos movimentos da Mercos alterados a partir da data informada
        /// </summary>
        /// <returns>Lista de Movimentos da Mercos</returns>
        public List<MovimentoResponse> listMovimentosByDate(DateTime date)
        {
            StringBuilder uriGetAll = createUriMovimentoGetAll(date);

            List<MovimentoResponse> listMovimentoResponse = requestGetlist<MovimentoResponse>(HttpMethod.Get, uriGetAll);
            // The loop runs only when the first page is non-empty and its first item has a
            // non-zero MeusPedidosLimitouRegistro.
            if (listMovimentoResponse.Any() && listMovimentoResponse.First().MeusPedidosLimitouRegistro.isNotZero())
            {
                List<MovimentoResponse> listMovimentoGet;
                // Example: page one ends with a movement changed at T5 and is flagged, so page two
                // is requested from T5; if page two's first item has a zero flag, the loop stops
                // after appending it.
                DateTime dataAjuste = listMovimentoResponse[(listMovimentoResponse.Count - 1)].ultima_alteracao;

                do
                {
                    listMovimentoGet = requestGetlist<MovimentoResponse>(HttpMethod.Get, createUriMovimentoGetAll(dataAjuste));
                    listMovimentoResponse.AddRange(listMovimentoGet);

                    // Follow-up pages must not be empty, because indexing Count - 1 and calling
                    // First on an empty list throw.
                    dataAjuste = listMovimentoGet[(listMovimentoGet.Count - 1)].ultima_alteracao;
                }
                while (listMovimentoGet.First().MeusPedidosLimitouRegistro.isNotZero());
            }

            return listMovimentoResponse;
        }

        private StringBuilder createUriMovimentoGetAll(DateTime dataAjuste)
        {
            StringBuilder uriGetAll = new StringBuilder(MovimentoRequest.movimentoUri);
            // movimentoParameterUri names the date filter, and toStringFormatURL formats the date
            // for the query.
            addUriGetAll(uriGetAll, MovimentoRequest.movimentoParameterUri, dataAjuste.toStringFormatURL());

            return uriGetAll;
        }

        private StringBuilder createUriMovimentoGet(int idMovimentoMercos)
        {
            StringBuilder uriGet = new StringBuilder(MovimentoRequest.movimentoUri);
            // The Mercos id is added to the movements URI through addUriGet.
            addUriGet(uriGet, idMovimentoMercos.ToString());

            return uriGet;
        }
    }
}
