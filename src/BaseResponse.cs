/*
 * Common reply shape that Api's request methods deserialize into. It carries status-message fields
 * from the body, the retry wait, paging counts copied from headers and, for single GETs, the
 * request and raw body. validResponse turns error content into an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace ApiMercos
{
    [Serializable]
    public class BaseResponse : ModelBaseMercos
    {
        public string HttpRequest { get; set; }
        public string JsonResponse { get; set; }

        public string Error { get; set; }   
        public string IdMercos { get; set; }
        public string mensagem { get; set; }
        public string campo { get; set; }
        public int limite_de_requisicoes { get; set; }
        public int tempo_ate_permitir_novamente { get; set; }
        public int MeusPedidosLimitouRegistro { get; set; }
        public int MeusPedidosQtdeTotalRegistros { get; set; }
        public int MeusPedidosRequisicoesExtras { get; set; }

        public List<BaseResponseError> erros { get; set; }

        /// <summary>
        /// Everything starts empty or zero; since parsing ignores JSON nulls, a field that is
        /// missing or null in the body keeps these defaults.
        /// </summary>
        public BaseResponse()
        {
            mensagem = campo = IdMercos = Error = JsonResponse = HttpRequest = string.Empty;
            limite_de_requisicoes = tempo_ate_permitir_novamente = MeusPedidosLimitouRegistro = MeusPedidosQtdeTotalRegistros = MeusPedidosRequisicoesExtras = 0;
            erros = new List<BaseResponseError>();
        }

        /// <summary>
        /// Throws when the reply carries errors. The erros list takes precedence, and a non-empty
        /// mensagem throws only when that list is empty. With two entries, the message holds blocks
        /// numbered 1 and 2, each ending with registro.
        /// </summary>
        public void validResponse(string registro)
        {
            string erroMensagem = string.Empty;

            if (hasError())
            {
                int numero = 1;
                foreach (BaseResponseError erro in erros)
                {
                    erroMensagem += $"{Environment.NewLine} Erro: {numero}:{Environment.NewLine} Mensagem: {erro.mensagem} {Environment.NewLine} Campo: {erro.campo}. {Environment.NewLine} {registro}";
                    numero++;
                }

                throw new Exception(erroMensagem);
            }

            if (mensagem.isNotEmpty())
            {
                erroMensagem += Environment.NewLine + " Mensagem: " + mensagem + "." + Environment.NewLine + " Campo: " + campo + "." + Environment.NewLine + " " + registro;
                throw new Exception(erroMensagem);
            }
        }

        public bool hasError()
        {
            return erros.Any();
        }
    }

    /// <summary>
    /// One entry of the erros list, with the same empty defaults as BaseResponse's own message
    /// fields.
    /// </summary>
    public class BaseResponseError
    {
        public string mensagem { get; set; }
        public string campo { get; set; }

        public BaseResponseError()
        {
            mensagem = string.Empty;
            campo = string.Empty;
        }
    }
}
