/*
 * Fetches every user changed since a given date, following further pages while the service flags a
 * page as cut short. Each page comes from the same URI builder with a newer date, and all pages
 * are appended into one list that is returned.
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
    public class UsuarioProvider : Api
    {
        public UsuarioProvider() : base()
        { }

        public List<UsuarioResponse> getUsuario(DateTime dataAjuste)
        {
            List<UsuarioResponse> users = requestGetlist<UsuarioResponse>(HttpMethod.Get, createUriUsuarioGetAll(dataAjuste));
            // Only the first item's MeusPedidosLimitouRegistro is read as the page's truncation
            // flag; a zero or an empty first page returns the list as is.
            if(users.Any() && users.First().MeusPedidosLimitouRegistro.isNotZero())
            {
                List<UsuarioResponse> responseListUsuario;
                // Each follow-up query starts from the last item's ultima_alteracao: a page ending
                // at 10:05 leads to a request for changes from 10:05.
                DateTime newDateLastUpdate = users[users.Count - 1].ultima_alteracao;
                do
                {
                    responseListUsuario = requestGetlist<UsuarioResponse>(HttpMethod.Get, createUriUsuarioGetAll(newDateLastUpdate));
                    users.AddRange(responseListUsuario);
                    newDateLastUpdate = responseListUsuario[responseListUsuario.Count - 1].ultima_alteracao;
                } while(responseListUsuario.First().MeusPedidosLimitouRegistro.isNotZero());
            }

            return users;
        }

        private StringBuilder createUriUsuarioGetAll(DateTime dataAjuste)
        {
            StringBuilder uri = new StringBuilder(UsuarioRequest.usuarioUri);
            // The date is formatted by toStringFormatURL and sent under usuarioParameterUri as the
            // change filter.
            addUriGetAll(uri, UsuarioRequest.usuarioParameterUri, dataAjuste.toStringFormatURL());
            return uri;
        }
    }
}
