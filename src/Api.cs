/*
 * Wraps the remote REST API in four blocking request methods (POST, PUT, GET of one object, GET of
 * a list) that share one pipeline. throttleControl may pause first, createHttpClient builds a new
 * client with the tokens and base address read from ConnectionMercosCore, the call waits on
 * .Result, and ToolMercos logs the exchange. The reply's status then decides the outcome:
 * too-many-requests sleeps and repeats the call, while unauthorized and temporary gateway statuses
 * throw ExceptionFP. Other replies are deserialized through ModelBaseMercos into a
 * BaseResponse-derived type. ConnectionMercosCore settings must be in place before the first
 * request, because the properties here read them on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Text;
using ApiMercos.Utilities;
using Util.Exceptions;
using Util.Extensions;

namespace ApiMercos
{
    public class Api
    {
        /// <summary>
        /// Public and writable; APPLICATION_TOKEN returns this value whenever ModoDebug is false,
        /// and createHttpClient sends it as the ApplicationToken header.
        /// </summary>
        public static string APPLICATION_TOKEN_PRODUCAO = "YOUR_PRODUCTION_APPLICATION_TOKEN";
        /// <summary>
        /// Base address used instead of ConnectionMercosCore.UrlBase while ModoDebug is true.
        /// </summary>
        public static string URL_SANDBOX = "https://sandbox.mercos.com/api/";
        /// <summary>
        /// Token sent in place of the production one while ModoDebug is true.
        /// </summary>
        public static string APPLICATION_TOKEN_SANDBOX = "YOUR_SANDBOX_APPLICATION_TOKEN";
        public static string CHECK_STATUS = "https://status.mercos.com/";

        /// <summary>
        /// Read on every createHttpClient call, so a change to ModoDebug or UrlBase takes effect on
        /// the next request without rebuilding anything.
        /// </summary>
        public static String URL {
            get { return ConnectionMercosCore.singleton.ModoDebug ? URL_SANDBOX : ConnectionMercosCore.singleton.UrlBase; }
        }
        /// <summary>
        /// Paired with URL: both switch on the same ModoDebug flag, so the sandbox address goes out
        /// with the sandbox token.
        /// </summary>
        public static string APPLICATION_TOKEN {
            get { return ConnectionMercosCore.singleton.ModoDebug ? APPLICATION_TOKEN_SANDBOX : APPLICATION_TOKEN_PRODUCAO; }
        }
        /// <summary>
        /// Version path segments end with a slash so a resource name can be appended right after
        /// them.
        /// </summary>
        public static string VERSAO_1 = "v1/";
        public static string VERSAO_2 = "v2/";

        /// <summary>
        /// Statuses treated as temporary server trouble; all three raise the same ExceptionFP text
        /// in every request method rather than being retried.
        /// </summary>
        private static readonly List<int> retornosErroTemporario = new List<int>()
        {
            STATUS_REQUEST.BADGATEWAY.toInt(),
            STATUS_REQUEST.SERVICEUNAVAILABLE.toInt(),
            STATUS_REQUEST.GATEWAYTIMEOUT.toInt()
        };
        /// <summary>
        /// Optional handler used for every client built here. Its getter is private, so it can only
        /// be set from outside. Clients are created with disposeHandler false, so disposing a
        /// client leaves this handler usable.
        /// </summary>
        public System.Net.Http.HttpMessageHandler MessageHandler { private get; set; }

        /// <summary>
        /// Sends request as a JSON body and turns the reply into T; T must be a BaseResponse so the
        /// retry wait and IdMercos can be read from it, and K a ModelBaseMercos.
        /// </summary>
        public T requestPost<T, K>(HttpMethod method, StringBuilder requestUri, K request)
            where T : BaseResponse, new()
            where K : ModelBaseMercos, new()
        {
            try
            {
                // Pauses before serializing and sending; on a too-many-requests retry the
                // recursive call passes through here again.
                Api.throttleControl(requestUri.ToString());
                //Salva a identificação do tipo de retorno esperado
                var responseType = ResponseType.JSON;

                //Serializa o request
                var settings = new Newtonsoft.Json.JsonSerializerSettings { DateFormatString = "yyyy-MM-dd" };
                // Serialized with Newtonsoft defaults plus a date-only format rather than ToJson,
                // so property names keep their C# casing and null members are written out.
                string jsonContent = Newtonsoft.Json.JsonConvert.SerializeObject(request, settings);
                HttpContent httpContent = new StringContent(jsonContent, Encoding.UTF8, "application/json");

                // Cria cliente http com base no protocolo de comunicação https
                using (var httpClient = createHttpClient())
                {
                    //Envia comando para o servidor via método POST em formato assíncrono
                    using (HttpResponseMessage httpResponse = httpClient.PostAsync(requestUri.ToString(), httpContent).Result)
                    {
                        HttpContent content = httpResponse.Content;

                        //Salva o conteúdo do retorno do servidor
                        string responseBody = content.ReadAsStringAsync().Result;

                        // Logged before any status check, so failed and throttled replies are
                        // recorded too when verbose mode is on.
                        ToolMercos.saveLogRequest(requestUri.ToString(), jsonContent, responseBody);

                        //Verifica se as requisições estão dentro do limite permitido.
                        if (((int)httpResponse.StatusCode).Equals(STATUS_REQUEST.TOO_MANY_REQUEST.toInt()))
                        {
                            // The wait comes from the reply body. A body whose
                            // tempo_ate_permitir_novamente is 3 sleeps three seconds, then the
                            // whole call runs again with a fresh client. If the field is absent,
                            // the constructor's 0 stands and the retry follows at once, apart from
                            // throttleControl.
                            Thread.Sleep(TimeSpan.FromSeconds(getResponse<T>(responseType, responseBody).tempo_ate_permitir_novamente));
                            return requestPost<T, K>(method, requestUri, request);
                        }

                        // Unauthorized ends the call with an ExceptionFP naming the HTTP verb; the
                        // body is only in the log.
                        if (((int)httpResponse.StatusCode).Equals(STATUS_REQUEST.UNAUTHORIZED.toInt())) { throw new ExceptionFP("POST: Sem permissão para acessar recurso."); }

                        //Verifica se ocorre timeout ou alta demanda no servidor do mercos.
                        if (retornosErroTemporario.Contains((int)httpResponse.StatusCode)) { throw new ExceptionFP("502 - Não foi possível acessar o servidor do Mercos!"); }

                        // For POST, a PRECONDITION_FAILED status is a validation failure, and the
                        // exception carries both the JSON sent and the body received. Otherwise a
                        // body containing the maintenance text throws. A success status carrying
                        // the id header returns a new T holding only IdMercos, without parsing the
                        // body.
                        if (((int)httpResponse.StatusCode).Equals(STATUS_REQUEST.PRECONDITION_FAILED.toInt()))
                        {
                            throw new ExceptionFP("Os valores informados não são válidos!" + Environment.NewLine +
                                                  "Dados enviados:" + Environment.NewLine + jsonContent + Environment.NewLine +
                                                  "Retorno:" + Environment.NewLine + responseBody + Environment.NewLine);
                        }
                        else if (responseBody.Contains("Sistema em manutenção"))
                        {
                            //Caso aconteça algum erro na API do mercos ou algo inesperado ocorra então irá retornar Sistema em mnutenção.
                            throw new ExceptionFP("Retorno do Mercos na página web: Sistema em mnutenção!");
                        }
                        else if (httpResponse.IsSuccessStatusCode && httpResponse.Headers.Any(i => i.Key.Equals("MeusPedidosID")))
                        {
                            //Verifica se a comunicação foi bem sucedida para pegar o id do objeto que foi inserido no sistema do mercos
                            return new T { IdMercos = httpResponse.Headers.Where(i => i.Key.Equals("MeusPedidosID")).FirstOrDefault().Value.First() ?? string.Empty };
                        }

                        // Reached for a success without the id header and for any other status:
                        // the body is parsed into T, and if it cannot be parsed the raw body
                        // becomes the exception message.
                        try
                        {
                            return getResponse<T>(responseType, responseBody);
                        }
                        catch
                        {
                            throw new ExceptionFP(responseBody);
                        }
                    }
                }
            }
            catch (AggregateException)
            {
                // .Result wraps a faulted send or read, such as a connection failure or timeout,
                // in AggregateException, which is reported with the same text as a gateway error.
                // ExceptionFP raised inside the block is not an AggregateException and leaves
                // through the rethrow below unchanged.
                throw new ExceptionFP("502 - Não foi possível acessar o servidor do Mercos!");
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Same pipeline as requestPost but with PUT, differing after the common checks. A
        /// PRECONDITION_FAILED body is parsed and returned instead of thrown, so any error fields
        /// it carries reach the caller, who can check them with validResponse. A success status
        /// returns an empty new T without reading the body.
        /// </summary>
        public T requestPut<T, K>(HttpMethod method, StringBuilder requestUri, K request)
            where T : BaseResponse, new()
            where K : ModelBaseMercos, new()
        {
            try
            {
                Api.throttleControl(requestUri.ToString());
                //Salva a identificação do tipo de retorno esperado
                var responseType = ResponseType.JSON;

                //Serializa o request
                var settings = new Newtonsoft.Json.JsonSerializerSettings { DateFormatString = "yyyy-MM-dd" };
                string jsonContent = Newtonsoft.Json.JsonConvert.SerializeObject(request, settings);
                HttpContent httpContent = new StringContent(jsonContent, Encoding.UTF8, "application/json");

                // Cria cliente http com base no protocolo de comunicação https
                using (var httpClient = createHttpClient())
                {
                    //Envia comando para o servidor via método PUT em formato assíncrono
                    using (HttpResponseMessage httpResponse = httpClient.PutAsync(requestUri.ToString(), httpContent).Result)
                    {
                        HttpContent content = httpResponse.Content;

                        //Salva o conteúdo do retorno do servidor
                        string responseBody = content.ReadAsStringAsync().Result;

                        ToolMercos.saveLogRequest(requestUri.ToString(), jsonContent, responseBody);

                        //Verifica se as requisições estão dentro do limite permitido.
                        if (((int)httpResponse.StatusCode).Equals(STATUS_REQUEST.TOO_MANY_REQUEST.toInt()))
                        {
                            // Same server-given wait and full retry as in requestPost.
                            Thread.Sleep(TimeSpan.FromSeconds(getResponse<T>(responseType, responseBody).tempo_ate_permitir_novamente));
                            return requestPut<T, K>(method, requestUri, request);
                        }

                        if (((int)httpResponse.StatusCode).Equals(STATUS_REQUEST.UNAUTHORIZED.toInt())) { throw new ExceptionFP("PUT: Sem permissão para acessar recurso."); }

                        //Verifica se ocorre timeout ou alta demanda no servidor do mercos.
                        if (retornosErroTemporario.Contains((int)httpResponse.StatusCode)) { throw new ExceptionFP("502 - Não foi possível acessar o servidor do Mercos!"); }

                        //Após realizar um put/patch o protocolo 422 retorna dados do objeto alterado. Conforme documentação mercos.
                        //Portanto estamos retornando o responseBody independente do erro.
                        if (((int)httpResponse.StatusCode).Equals(STATUS_REQUEST.PRECONDITION_FAILED.toInt()))
                            return getResponse<T>(responseType, responseBody);
                        else if (responseBody.Contains("Sistema em manutenção"))
                        {
                            //Caso aconteça algum erro na API do mercos ou algo inesperado ocorra então irá retornar Sistema em mnutenção.
                            throw new ExceptionFP("Retorno do Mercos na página web: Sistema em mnutenção!");
                        }
                        else if (httpResponse.IsSuccessStatusCode)
                            return new T();

                        // Only non-success statuses outside the cases above get here; an
                        // unparseable body becomes the exception message.
                        try
                        {
                            return getResponse<T>(responseType, responseBody);
                        }
                        catch
                        {
                            throw new ExceptionFP(responseBody);
                        }
                    }
                }
            }
            catch (AggregateException)
            {
                throw new ExceptionFP("502 - Não foi possível acessar o servidor do Mercos!");
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Fetches a JSON array into a List&lt;T&gt;. The status checks form one if/else chain that
        /// only assigns listaRetorno, so every branch that does not throw, including the retry,
        /// ends at the paging-header step below.
        /// </summary>
        public System.Collections.Generic.List<T> requestGetlist<T>(HttpMethod method, StringBuilder requestUri)
           where T : BaseResponse, new()
        {
            try
            {
                Api.throttleControl(requestUri.ToString());
                //Salva a identificação do tipo de retorno esperado
                var responseType = ResponseType.JSON;

                // Cria cliente http com base no protocolo de comunicação https
                using (var httpClient = createHttpClient())
                {
                    //Envia comando para o servidor via método GET em formato assíncrono
                    using (HttpResponseMessage httpResponse = httpClient.GetAsync(requestUri.ToString()).Result)
                    {
                        HttpContent content = httpResponse.Content;

                        //Salva o conteúdo do retorno do servidor
                        string responseBody = content.ReadAsStringAsync().Result;

                        // Uses the log overload without a request body, since GET sends none.
                        ToolMercos.saveLogRequest(requestUri.ToString(), responseBody);

                        List<T> listaRetorno = new List<T>();

                        //Verifica se as requisições estão dentro do limite permitido.
                        if (((int)httpResponse.StatusCode).Equals(STATUS_REQUEST.TOO_MANY_REQUEST.toInt()))
                        {
                            // Sleeps the number of seconds the server gives in
                            // tempo_ate_permitir_novamente, read by parsing the body as a single T
                            // rather than as a list.
                            Thread.Sleep(TimeSpan.FromSeconds(getResponse<T>(responseType, responseBody).tempo_ate_permitir_novamente));
                            // The retried call returns its own list, already stamped with its own
                            // paging headers; the stamping below then runs again with this
                            // throttled reply's headers.
                            listaRetorno = requestGetlist<T>(method, requestUri);
                        }
                        else if (((int)httpResponse.StatusCode).Equals(STATUS_REQUEST.UNAUTHORIZED.toInt())) { throw new ExceptionFP("GET: Sem permissão para acessar recurso."); }
                        //Verifica se ocorre timeout ou alta demanda no servidor do mercos.
                        else if (retornosErroTemporario.Contains((int)httpResponse.StatusCode)) { throw new ExceptionFP("502 - Não foi possível acessar o servidor do Mercos!"); }
                        //Verifica se alguma operação possui erro de REQUEST
                        else if (((int)httpResponse.StatusCode).Equals(STATUS_REQUEST.PRECONDITION_FAILED.toInt()))
                            listaRetorno = getResponseJson<T>(responseType, responseBody);
                        else if (responseBody.Contains("Sistema em manutenção"))
                        {
                            //Caso aconteça algum erro na API do mercos ou algo inesperado ocorra então irá retornar Sistema em mnutenção.
                            throw new ExceptionFP("Retorno do Mercos na página web: Sistema em mnutenção!");
                        }
                        else if (httpResponse.IsSuccessStatusCode)
                            listaRetorno = getResponseJson<T>(responseType, responseBody);
                        else
                        {
                            // Any other status: the body is still tried as an array, and a body
                            // that is not one becomes the exception message.
                            try
                            {
                                listaRetorno = getResponseJson<T>(responseType, responseBody);
                            }
                            catch
                            {
                                throw new ExceptionFP(responseBody);
                            }
                        }

                        // Paging headers are stored only on the first element, so an empty list
                        // keeps none of them. Each absent header gives 0, and a present one takes
                        // its first value through toInt.
                        if (listaRetorno.Any())
                        {
                            listaRetorno.First().MeusPedidosLimitouRegistro = httpResponse.Headers.Contains("MEUSPEDIDOS_LIMITOU_REGISTROS") ? httpResponse.Headers.FirstOrDefault(i => i.Key.Equals("MEUSPEDIDOS_LIMITOU_REGISTROS")).Value.First().toInt() : 0;
                            listaRetorno.First().MeusPedidosQtdeTotalRegistros = httpResponse.Headers.Contains("MEUSPEDIDOS_QTDE_TOTAL_REGISTROS") ? httpResponse.Headers.FirstOrDefault(i => i.Key.Equals("MEUSPEDIDOS_QTDE_TOTAL_REGISTROS")).Value.First().toInt() : 0;
                            listaRetorno.First().MeusPedidosRequisicoesExtras = httpResponse.Headers.Contains("MEUSPEDIDOS_REQUISICOES_EXTRAS") ? httpResponse.Headers.FirstOrDefault(i => i.Key.Equals("MEUSPEDIDOS_REQUISICOES_EXTRAS")).Value.First().toInt() : 0;
                        }

                        return listaRetorno;
                    }
                }
            }
            catch (AggregateException)
            {
                throw new ExceptionFP("502 - Não foi possível acessar o servidor do Mercos!");
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Fetches one object into T. A PRECONDITION_FAILED body is parsed and returned as in
        /// requestPut. Other failing statuses are parsed too, and an unparseable body becomes the
        /// exception message.
        /// </summary>
        public T requestGet<T>(HttpMethod method, StringBuilder requestUri)
           where T : BaseResponse, new()
        {
            try
            {
                Api.throttleControl(requestUri.ToString());
                //Salva a identificação do tipo de retorno esperado
                var responseType = ResponseType.JSON;

                // Cria cliente http com base no protocolo de comunicação https
                using (var httpClient = createHttpClient())
                {
                    //Envia comando para o servidor via método GET em formato assíncrono
                    using (HttpResponseMessage httpResponse = httpClient.GetAsync(requestUri.ToString()).Result)
                    {
                        HttpContent content = httpResponse.Content;

                        //Salva o conteúdo do retorno do servidor
                        string responseBody = content.ReadAsStringAsync().Result;

                        ToolMercos.saveLogRequest(requestUri.ToString(), responseBody);

                        //Verifica se as requisições estão dentro do limite permitido.
                        if (((int)httpResponse.StatusCode).Equals(STATUS_REQUEST.TOO_MANY_REQUEST.toInt()))
                        {
                            // Same server-given wait and full retry as in the other request
                            // methods.
                            Thread.Sleep(TimeSpan.FromSeconds(getResponse<T>(responseType, responseBody).tempo_ate_permitir_novamente));
                            return requestGet<T>(method, requestUri);
                        }

                        if (((int)httpResponse.StatusCode).Equals(STATUS_REQUEST.UNAUTHORIZED.toInt())) { throw new ExceptionFP("GET: Sem permissão para acessar recurso."); }

                        //Verifica se ocorre timeout ou alta demanda no servidor do mercos.
                        if (retornosErroTemporario.Contains((int)httpResponse.StatusCode)) { throw new ExceptionFP("502 - Não foi possível acessar o servidor do Mercos!"); }

                        if (((int)httpResponse.StatusCode).Equals(STATUS_REQUEST.PRECONDITION_FAILED.toInt()))
                            return getResponse<T>(responseType, responseBody);
                        else if (responseBody.Contains("Sistema em manutenção"))
                        {
                            //Caso aconteça algum erro na API do mercos ou algo inesperado ocorra então irá retornar Sistema em mnutenção.
                            throw new ExceptionFP("Retorno do Mercos na página web: Sistema em mnutenção!");
                        }
                        else if (httpResponse.IsSuccessStatusCode)
                        {
                            // Only this success path fills HttpRequest and JsonResponse; results
                            // from the other branches are returned exactly as parsed.
                            T retorno = getResponse<T>(responseType, responseBody);
                            retorno.HttpRequest = requestUri.ToString();
                            retorno.JsonResponse = responseBody;
                            return retorno;
                        }
                        else
                        {
                            try
                            {
                                return getResponse<T>(responseType, responseBody);
                            }
                            catch
                            {
                                throw new ExceptionFP(responseBody);
                            }
                        }
                    }
                }
            }
            catch (AggregateException)
            {
                throw new ExceptionFP("502 - Não foi possível acessar o servidor do Mercos!");
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Builds a new client for each request. The TLS setting is process-wide through
        /// ServicePointManager and is set again on every call. Both tokens go out as default
        /// headers, and BaseAddress lets a relative requestUri resolve against URL, while an
        /// absolute one is used as given.
        /// </summary>
        public HttpClient createHttpClient()
        {
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            HttpClient httpClient = MessageHandler == null ? new HttpClient() : new HttpClient(MessageHandler, false);

            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
            httpClient.DefaultRequestHeaders.Add("ApplicationToken", APPLICATION_TOKEN);
            // CompanyToken is a Guid, sent in its default hyphenated string form.
            httpClient.DefaultRequestHeaders.Add("CompanyToken", ConnectionMercosCore.singleton.CompanyToken.ToString());
            httpClient.BaseAddress = new Uri(URL);
            return httpClient;
        }
        /// <summary>
        /// Single-object parsing through ModelBaseMercos.FromJson, which matches camel-case names
        /// and ignores unknown members.
        /// </summary>
        private T getResponse<T>(ResponseType responseType, string responseBody)
        {
            return ModelBaseMercos.FromJson<T>(responseBody);
        }
        /// <summary>
        /// Array parsing through ModelBaseMercos.FromJsonResponse with the same settings.
        /// </summary>
        private List<T> getResponseJson<T>(ResponseType responseType, string responseBody)
        {
            return ModelBaseMercos.FromJsonResponse<T>(responseBody);
        }

        /// <summary>
        /// Appends one path segment with a leading slash, so a builder holding "x" and value "7"
        /// becomes "x/7"; addUriGet does the same.
        /// </summary>
        public static void addUriPostPut(StringBuilder requestUri, string value)
        {
            requestUri.Append("/" + value);
        }
        /// <summary>
        /// Starts a query string with one parameter: parameter "p" and value "1" append "?p=1",
        /// with the value appended as given.
        /// </summary>
        public static void addUriGetAll(StringBuilder requestUri, string parameter, string value)
        {
            requestUri.Append("?" + parameter + "=" + value);
        }
        public static void addUriGet(StringBuilder requestUri, string parameter)
        {
            requestUri.Append("/" + parameter);
        }

        /// <summary>
        /// Sleeps one second before any request whose URL does not begin with the base address that
        /// reset() gives UrlBase; a URL starting with it passes at once. Every request method calls
        /// this first, so ten requests to another address spend at least ten seconds sleeping.
        /// </summary>
        public static void throttleControl(string url)
        {
            if (!url.StartsWith("https://app.mercos.com/api/"))
            {
                Thread.Sleep(1000);
            }
        }
    }
}
