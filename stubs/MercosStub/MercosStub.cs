// Stand-in of the Mercos sales REST API (not the real service), for the library's tests and example.
// It keeps the records in memory and answers only the calls that the ApiMercos providers make.
// Start: MercosStub <port> <companyToken> [pageSize]
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace MercosStub
{
    public class Program
    {
        public static void Main(string[] args)
        {
            var servidor = new ServidorMercos(int.Parse(args[0]), args[1], args.Length > 2 ? int.Parse(args[2]) : 50);
            servidor.iniciar();
            Console.WriteLine("MercosStub ouvindo em " + servidor.UrlBase);
            Thread.Sleep(Timeout.Infinite);
        }
    }

    public class ServidorMercos
    {
        const string FORMATO_DATA = "yyyy-MM-dd HH:mm:ss";
        const string FATURAMENTO = "v1/faturamento";
        const string PEDIDOS = "v2/pedidos";
        const string STATUS_PEDIDO = "v1/pedidos/status";

        // Por recurso: os campos exigidos e, quando o campo aponta para outro registro, o recurso dele.
        static readonly Dictionary<string, Dictionary<string, string>> camposObrigatorios = new Dictionary<string, Dictionary<string, string>>
        {
            { "v1/categorias", new Dictionary<string, string> { { "nome", null } } },
            { "v1/clientes", new Dictionary<string, string> { { "razao_social", null }, { "cnpj", null } } },
            { "v1/transportadoras", new Dictionary<string, string> { { "nome", null } } },
            { "v1/titulos", new Dictionary<string, string> { { "valor", null }, { "data_vencimento", null }, { "cliente_id", "v1/clientes" } } },
            { "v1/produtos", new Dictionary<string, string> { { "codigo", null }, { "nome", null } } },
            { "v1/tabelas_preco", new Dictionary<string, string> { { "nome", null } } },
            { "v1/produtos_tabela_preco", new Dictionary<string, string> { { "produto_id", "v1/produtos" }, { "tabela_id", "v1/tabelas_preco" } } },
            { "v1/usuarios", new Dictionary<string, string>() },
            { STATUS_PEDIDO, new Dictionary<string, string> { { "nome", null } } },
            { PEDIDOS, new Dictionary<string, string>() },
            { FATURAMENTO, new Dictionary<string, string> { { "pedido_id", PEDIDOS }, { "valor_faturado", null } } }
        };

        static readonly JsonSerializerSettings leitura = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Decimal };

        readonly Dictionary<string, List<JObject>> registros = camposObrigatorios.Keys.ToDictionary(recurso => recurso, recurso => new List<JObject>());
        readonly string companyToken;
        readonly int tamanhoPagina;
        readonly HttpListener listener = new HttpListener();
        int ultimoId;
        DateTime relogio = DateTime.MinValue;

        public string UrlBase { get; private set; }

        public ServidorMercos(int porta, string companyToken, int tamanhoPagina)
        {
            this.companyToken = companyToken;
            this.tamanhoPagina = tamanhoPagina;
            UrlBase = "http://127.0.0.1:" + porta + "/api/";
        }

        public void iniciar()
        {
            listener.Prefixes.Add(UrlBase);
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                    atender(listener.GetContext());
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Every request is answered as soon as it arrives; the real Mercos API can refuse requests
        /// above its rate limit with status 429, which this stub never sends.
        /// </summary>
        void atender(HttpListenerContext contexto)
        {
            var requisicao = contexto.Request;
            var resposta = contexto.Response;
            string corpo;
            try
            {
                // Only the CompanyToken header is checked, and case is ignored; the real Mercos
                // API also requires an ApplicationToken header, which this stub never reads, so a
                // request without it still gets through.
                if (!companyToken.Equals(requisicao.Headers["CompanyToken"], StringComparison.OrdinalIgnoreCase))
                    corpo = responder(resposta, 401, mensagem("CompanyToken inválido."));
                else
                    corpo = rotear(requisicao, resposta);
            }
            catch (Exception e)
            {
                corpo = responder(resposta, 500, mensagem(e.Message));
            }

            byte[] bytes = Encoding.UTF8.GetBytes(corpo);
            resposta.ContentType = "application/json; charset=utf-8";
            resposta.ContentLength64 = bytes.Length;
            resposta.OutputStream.Write(bytes, 0, bytes.Length);
            resposta.Close();
        }

        string rotear(HttpListenerRequest requisicao, HttpListenerResponse resposta)
        {
            string caminho = requisicao.Url.AbsolutePath.Substring(new Uri(UrlBase).AbsolutePath.Length).Trim('/');
            string metodo = requisicao.HttpMethod;
            JObject dados = lerCorpo(requisicao);

            var alteracaoStatus = Regex.Match(caminho, @"^v1/pedidos/(\d+)/status$");
            if (alteracaoStatus.Success && metodo == "POST")
                return alterarStatusPedido(resposta, int.Parse(alteracaoStatus.Groups[1].Value), dados);

            string recurso = caminho;
            int id = 0;
            int corte = caminho.LastIndexOf('/');
            if (!registros.ContainsKey(recurso) && corte > 0 && int.TryParse(caminho.Substring(corte + 1), out id))
                recurso = caminho.Substring(0, corte);

            if (!registros.ContainsKey(recurso))
                return responder(resposta, 404, mensagem("Recurso não encontrado: " + caminho));
            if (metodo == "POST" && id == 0)
                return inserir(resposta, recurso, dados);
            if (metodo == "PUT" && id != 0)
                return alterar(resposta, recurso, id, dados);
            if (metodo == "GET" && id != 0)
                return obter(resposta, recurso, id);
            if (metodo == "GET")
                return listar(resposta, recurso, requisicao.QueryString["alterado_apos"]);

            return responder(resposta, 405, mensagem("Método não permitido."));
        }

        string inserir(HttpListenerResponse resposta, string recurso, JObject dados)
        {
            var erros = validar(camposObrigatorios[recurso], dados);
            if (erros.Any())
                return recusar(resposta, erros);

            dados["id"] = ++ultimoId;
            registros[recurso].Add(dados);
            gravar(recurso, dados);

            if (recurso == FATURAMENTO)
                atualizarFaturamento(buscar(PEDIDOS, (int)dados["pedido_id"]));

            resposta.AddHeader("MeusPedidosID", ultimoId.ToString());
            return responder(resposta, 201, string.Empty);
        }

        string alterar(HttpListenerResponse resposta, string recurso, int id, JObject dados)
        {
            var registro = buscar(recurso, id);
            if (registro == null)
                return responder(resposta, 404, mensagem("Registro não encontrado: " + id));

            var alterado = (JObject)registro.DeepClone();
            foreach (var campo in dados.Properties())
                alterado[campo.Name] = campo.Value;

            var erros = validar(camposObrigatorios[recurso], alterado);
            if (erros.Any())
                return recusar(resposta, erros);

            alterado["id"] = id;
            registros[recurso][registros[recurso].IndexOf(registro)] = alterado;
            gravar(recurso, alterado);
            return responder(resposta, 200, string.Empty);
        }

        string obter(HttpListenerResponse resposta, string recurso, int id)
        {
            var registro = buscar(recurso, id);
            if (registro == null)
                return responder(resposta, 404, mensagem("Registro não encontrado: " + id));

            return responder(resposta, 200, registro.ToString(Formatting.None));
        }

        string listar(HttpListenerResponse resposta, string recurso, string alteradoApos)
        {
            string desde = DateTime.ParseExact(alteradoApos, FORMATO_DATA, CultureInfo.InvariantCulture).ToString(FORMATO_DATA, CultureInfo.InvariantCulture);
            var alterados = registros[recurso]
                .Where(r => string.CompareOrdinal((string)r["ultima_alteracao"], desde) > 0)
                .OrderBy(r => (string)r["ultima_alteracao"], StringComparer.Ordinal)
                .ToList();

            if (alterados.Count > tamanhoPagina)
            {
                resposta.AddHeader("MEUSPEDIDOS_LIMITOU_REGISTROS", "1");
                resposta.AddHeader("MEUSPEDIDOS_QTDE_TOTAL_REGISTROS", alterados.Count.ToString());
                resposta.AddHeader("MEUSPEDIDOS_REQUISICOES_EXTRAS", ((alterados.Count - 1) / tamanhoPagina).ToString());
            }

            return responder(resposta, 200, new JArray(alterados.Take(tamanhoPagina)).ToString(Formatting.None));
        }

        string alterarStatusPedido(HttpListenerResponse resposta, int idPedido, JObject dados)
        {
            var pedido = buscar(PEDIDOS, idPedido);
            if (pedido == null)
                return responder(resposta, 404, mensagem("Pedido não encontrado: " + idPedido));

            var erros = validar(new Dictionary<string, string> { { "status_id", STATUS_PEDIDO } }, dados);
            if (erros.Any())
                return recusar(resposta, erros);

            pedido["status_custom_id"] = dados["status_id"];
            pedido["anotacao"] = dados["anotacao"];
            gravar(PEDIDOS, pedido);
            return responder(resposta, 200, string.Empty);
        }

        void atualizarFaturamento(JObject pedido)
        {
            decimal faturado = registros[FATURAMENTO].Where(f => (int)f["pedido_id"] == (int)pedido["id"]).Sum(f => (decimal)f["valor_faturado"]);
            // 1: faturado parcialmente, 2: faturado
            pedido["status_faturamento"] = faturado < (decimal)pedido["total"] ? 1 : 2;
            gravar(PEDIDOS, pedido);
        }

        void gravar(string recurso, JObject registro)
        {
            var agora = DateTime.Now;
            agora = agora.AddTicks(-(agora.Ticks % TimeSpan.TicksPerSecond));
            relogio = agora > relogio ? agora : relogio.AddSeconds(1);
            registro["ultima_alteracao"] = relogio.ToString(FORMATO_DATA, CultureInfo.InvariantCulture);

            if (recurso == PEDIDOS && registro["itens"] is JArray)
            {
                foreach (JObject item in registro["itens"])
                    foreach (var desconto in new[] { "descontos_do_vendedor", "descontos_de_promocoes", "descontos_de_politicas" })
                        if (!(item[desconto] is JArray))
                            item[desconto] = new JArray();
            }
        }

        JArray validar(Dictionary<string, string> campos, JObject dados)
        {
            var erros = new JArray();
            foreach (var campo in campos)
            {
                var valor = dados[campo.Key];
                int idReferencia;
                if (valor == null || valor.Type == JTokenType.Null || valor.ToString().Trim().Length == 0)
                    erros.Add(erro(campo.Key, "Campo obrigatório."));
                else if (campo.Value != null && (!int.TryParse(valor.ToString(), out idReferencia) || buscar(campo.Value, idReferencia) == null))
                    erros.Add(erro(campo.Key, "Registro não encontrado em " + campo.Value + "."));
            }
            return erros;
        }

        JObject buscar(string recurso, int id)
        {
            return registros[recurso].FirstOrDefault(r => (int)r["id"] == id);
        }

        JObject lerCorpo(HttpListenerRequest requisicao)
        {
            using (var leitor = new StreamReader(requisicao.InputStream, Encoding.UTF8))
            {
                string texto = leitor.ReadToEnd();
                return texto.Trim().Length == 0 ? new JObject() : JsonConvert.DeserializeObject<JObject>(texto, leitura);
            }
        }

        static string responder(HttpListenerResponse resposta, int status, string corpo)
        {
            resposta.StatusCode = status;
            return corpo;
        }

        static string recusar(HttpListenerResponse resposta, JArray erros)
        {
            return responder(resposta, 412, new JObject(new JProperty("erros", erros)).ToString(Formatting.None));
        }

        static string mensagem(string texto)
        {
            return new JObject(new JProperty("mensagem", texto)).ToString(Formatting.None);
        }

        static JObject erro(string campo, string texto)
        {
            return new JObject(new JProperty("campo", campo), new JProperty("mensagem", texto));
        }
    }
}
