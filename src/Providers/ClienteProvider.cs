/*
 * Sends client records to the Mercos API and reads them back, using the request helpers inherited
 * from Api. Insert and update both start from ClienteRequest.clienteUri. The update appends the
 * client id to that URI. Both then pass the response to validResponse, labelled with razao_social,
 * before returning it. Reads either fetch one client by IdMercos or walk the change list page by
 * page from a given date, building each page's URI with createUriClienteGetAll.
 */
using ApiMercos.Requests;
using ApiMercos.Responses;
using Entity;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using Util.Extensions;
using System.Collections.Generic;

namespace ApiMercos.Providers
{
    public class ClienteProvider : Api
    {
        public ClienteProvider()
        {
        }

        /// <summary>
        /// Faz o POST dos Clientes para a API da Mercos
        /// </summary>
        /// <returns>ClientResponse: id de Cliente originado da Mercos</returns>
        public ClienteResponse insertCliente(ClienteRequest cliente)
        {
            StringBuilder uriPost = new StringBuilder(ClienteRequest.clienteUri);

            ClienteResponse clienteResponse = requestPost<ClienteResponse, ClienteRequest>(HttpMethod.Post, uriPost, cliente);
            clienteResponse.validResponse("Cliente: " + cliente.razao_social);
            return clienteResponse;
        }

        /// <summary>
        /// Faz o PUT dos Clientes para a API da Mercos
        /// </summary>
        /// <returns>ClienteResponse: id de Cliente originado da Mercos</returns>
        public ClienteResponse putCliente(ClienteRequest cliente)
        {
            StringBuilder uriPut = new StringBuilder(ClienteRequest.clienteUri);
            // The id is placed in the URI, so it must be the Mercos id of an existing client.
            addUriPostPut(uriPut, cliente.id.ToString());

            ClienteResponse clienteResponse = requestPut<ClienteResponse, ClienteRequest>(HttpMethod.Put, uriPut, cliente);
            clienteResponse.validResponse("Cliente: " + cliente.razao_social);
            return clienteResponse;
        }

        public ClienteResponse getClienteMercos(Cli_For cliente)
        {
            StringBuilder uriGet = new StringBuilder(ClienteRequest.clienteUri);
            // Uses IdMercos from the local Cli_For record; unlike insert and update, the result is
            // returned without going through validResponse.
            addUriGet(uriGet, cliente.IdMercos.ToString());

            return requestGet<ClienteResponse>(HttpMethod.Get, uriGet);
        }

        /// <summary>
        /// Faz o GET dos Clientes da Mercos alterados a partir da data informada.
        /// </summary>
        public List<ClienteResponse> listClienteMercos(DateTime dataAjuste)
        {
            StringBuilder uriGetAll = createUriClienteGetAll(dataAjuste);

            List<ClienteResponse> listClienteResponse = requestGetlist<ClienteResponse>(HttpMethod.Get, uriGetAll);
            // A non-zero MeusPedidosLimitouRegistro on a page's first item marks the page as cut
            // short, so more pages are requested; an empty first page is returned as an empty list
            // with no further requests.
            if (listClienteResponse.Any() && listClienteResponse.First().MeusPedidosLimitouRegistro.isNotZero())
            {
                List<ClienteResponse> listClienteGet;
                // Each next page starts from the last item's ultima_alteracao. Example: a flagged
                // first page of 3 whose last change is T3 leads to a request for changes after T3;
                // if that page of 2 has a zero flag, the loop ends with 5 clients.
                DateTime ultima_alteracao = listClienteResponse[(listClienteResponse.Count - 1)].ultima_alteracao;
                do
                {
                    listClienteGet = requestGetlist<ClienteResponse>(HttpMethod.Get, createUriClienteGetAll(ultima_alteracao));
                    listClienteResponse.AddRange(listClienteGet);

                    // Each follow-up page must hold at least one item, since indexing Count - 1
                    // and calling First on an empty list throw.
                    ultima_alteracao = listClienteGet[(listClienteGet.Count - 1)].ultima_alteracao;
                }
                while (listClienteGet.First().MeusPedidosLimitouRegistro.isNotZero());
            }

            return listClienteResponse;
        }

        private StringBuilder createUriClienteGetAll(DateTime dataAjuste)
        {
            StringBuilder uriGetAll = new StringBuilder(ClienteRequest.clienteUri);
            // The query filter is named by clienteParameterUri, and its value is the date
            // formatted by toStringFormatURL.
            addUriGetAll(uriGetAll, ClienteRequest.clienteParameterUri, dataAjuste.toStringFormatURL());

            return uriGetAll;
        }
    }
}
