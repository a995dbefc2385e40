/*
 * Tests how the providers react to server replies without any network. Each test hands a provider
 * a Respostas handler that serves canned replies from a queue. The test then checks the thrown
 * exception, the returned data or the URIs that were requested. The constructor still calls
 * Ambiente.iniciar, which runs Ambiente's static constructor and so sets the shared UrlBase and
 * CompanyToken.
 */
using ApiMercos.Providers;
using ApiMercos.Requests;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Util.Exceptions;
using Xunit;

namespace ApiMercos.Tests
{
    /// <summary>Respostas do servidor entregues pelo Api.MessageHandler, sem rede.</summary>
    public class ApiRespostasTests
    {
        /// <summary>
        /// Serves queued replies in order and records the URI of each request. A request made after
        /// the queue is empty throws from Dequeue, so the test fails if the provider asks more
        /// often than replies were queued.
        /// </summary>
        class Respostas : HttpMessageHandler
        {
            readonly Queue<HttpResponseMessage> fila = new Queue<HttpResponseMessage>();
            public readonly List<string> Uris = new List<string>();
            bool descartado;

            /// <summary>
            /// cabecalhos are name and value pairs. The method returns this so that replies can be
            /// chained in the order they will be served.
            /// </summary>
            public Respostas responder(HttpStatusCode status, string corpo, params string[] cabecalhos)
            {
                var resposta = new HttpResponseMessage(status) { Content = new StringContent(corpo) };
                for (int i = 0; i < cabecalhos.Length; i += 2)
                    resposta.Headers.Add(cabecalhos[i], cabecalhos[i + 1]);
                fila.Enqueue(resposta);
                return this;
            }

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // After Dispose, every send throws, so a provider that disposes the handler and
                // then reuses it fails the test.
                if (descartado)
                    throw new ObjectDisposedException(nameof(Respostas));
                // The URI is unescaped so that assertions can match the date with a space rather
                // than %20.
                Uris.Add(Uri.UnescapeDataString(request.RequestUri.ToString()));
                return Task.FromResult(fila.Dequeue());
            }

            protected override void Dispose(bool disposing)
            {
                descartado = true;
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Same shape as the 412 body that ServidorMercos sends: an erros array of campo and
        /// mensagem objects.
        /// </summary>
        const string ERRO_NOME = "{\"erros\":[{\"campo\":\"nome\",\"mensagem\":\"Campo obrigatório\"}]}";

        public ApiRespostasTests()
        {
            Ambiente.iniciar();
        }

        /// <summary>
        /// A 401 on a PUT must surface as ExceptionFP naming the verb. The test also requires that
        /// ServicePointManager is not left with Ssl3 enabled.
        /// </summary>
        [Fact]
        public void naoAutorizado_lancaSemPermissao()
        {
            var provider = new TransportadoraProvider { MessageHandler = new Respostas().responder(HttpStatusCode.Unauthorized, "") };

            var erro = Assert.Throws<ExceptionFP>(() => provider.putTransportadora(new TransportadoraRequest { id = 1, nome = "T" }));

            Assert.Contains("PUT: Sem permissão", erro.Message);
            Assert.False(ServicePointManager.SecurityProtocol.HasFlag(SecurityProtocolType.Ssl3));
        }

        [Fact]
        public void precondicaoFalhou_noPostLancaComDadosENoPutNaValidacao()
        {
            // Two separate handlers are used because each one holds a single reply.
            var post = new ClasseProvider { MessageHandler = new Respostas().responder((HttpStatusCode)412, ERRO_NOME) };
            var put = new ClasseProvider { MessageHandler = new Respostas().responder((HttpStatusCode)412, ERRO_NOME) };

            var erroPost = Assert.Throws<ExceptionFP>(() => post.insertClasse(new ClasseRequest { nome = "Sem nome" }));
            // Assert.Throws matches the exact type, so the PUT must throw a plain Exception, not
            // ExceptionFP, whose text gives the Campo and Mensagem taken from the body.
            var erroPut = Assert.Throws<Exception>(() => put.putClasse(new ClasseRequest { id = 3, nome = "Sem nome" }));

            // The POST message must contain both the JSON that was sent and the server's error
            // body.
            Assert.Contains("\"nome\":\"Sem nome\"", erroPost.Message);
            Assert.Contains(ERRO_NOME, erroPost.Message);
            Assert.Contains("Mensagem: Campo obrigatório", erroPut.Message);
            Assert.Contains("Campo: nome", erroPut.Message);
        }

        /// <summary>
        /// The 429 reply asks for a wait of 2 seconds. The provider must retry once and take the id
        /// from the MeusPedidosID header of the 201. The whole call must take at least 4 seconds,
        /// twice the announced wait.
        /// </summary>
        [Fact]
        public void muitasRequisicoes_esperaEPedeDeNovo_ePegaMeusPedidosID()
        {
            var respostas = new Respostas()
                .responder((HttpStatusCode)429, "{\"limite_de_requisicoes\":10,\"tempo_ate_permitir_novamente\":2}")
                .responder(HttpStatusCode.Created, "", "MeusPedidosID", "77");
            var relogio = Stopwatch.StartNew();

            var resposta = new ClasseProvider { MessageHandler = respostas }.insertClasse(new ClasseRequest { nome = "C" });

            Assert.Equal("77", resposta.IdMercos);
            Assert.Equal(2, respostas.Uris.Count);
            Assert.True(relogio.Elapsed >= TimeSpan.FromSeconds(2 + 2));
        }

        [Fact]
        public void servidorIndisponivelOuEmManutencao_lancaExceptionFP()
        {
            // Each of 502, 503 and 504 must give the unreachable-server message.
            foreach (var status in new[] { HttpStatusCode.BadGateway, HttpStatusCode.ServiceUnavailable, HttpStatusCode.GatewayTimeout })
            {
                var provider = new ProdutoProvider { MessageHandler = new Respostas().responder(status, "") };
                Assert.Contains("Não foi possível acessar o servidor", Assert.Throws<ExceptionFP>(() => provider.getProdutoMercos(DateTime.Today)).Message);
            }

            // A 200 reply whose body is an HTML page must give its own ExceptionFP.
            var manutencao = new MovimentoProvider { MessageHandler = new Respostas().responder(HttpStatusCode.OK, "<html>Sistema em manutenção</html>") };
            Assert.Contains("Retorno do Mercos na página web", Assert.Throws<ExceptionFP>(() => manutencao.getMovimento(1)).Message);
        }

        /// <summary>
        /// The first page reports 2 records in total and 1 extra request. The provider must ask
        /// again from that page's last ultima_alteracao, 2026-12-01 10:00:00, and join the two
        /// pages. Only two replies are queued, so a third request would fail the test.
        /// </summary>
        [Fact]
        public void listaLimitada_leCabecalhosEPedeAPartirDaUltimaAlteracao()
        {
            var respostas = new Respostas()
                .responder(HttpStatusCode.OK, "[{\"id\":1,\"nome\":\"A\",\"ultima_alteracao\":\"2026-12-01 10:00:00\"}]",
                    "MEUSPEDIDOS_LIMITOU_REGISTROS", "1", "MEUSPEDIDOS_QTDE_TOTAL_REGISTROS", "2", "MEUSPEDIDOS_REQUISICOES_EXTRAS", "1")
                .responder(HttpStatusCode.OK, "[{\"id\":2,\"nome\":\"B\",\"ultima_alteracao\":\"2026-12-01 11:00:00\"}]");

            var usuarios = new UsuarioProvider { MessageHandler = respostas }.getUsuario(new DateTime(2026, 1, 2, 3, 4, 5));

            Assert.Equal(new[] { 1, 2 }, usuarios.ConvertAll(u => u.id));
            // The paging header values are expected on the first item only, and later items keep
            // 0.
            Assert.Equal(1, usuarios[0].MeusPedidosLimitouRegistro);
            Assert.Equal(2, usuarios[0].MeusPedidosQtdeTotalRegistros);
            Assert.Equal(1, usuarios[0].MeusPedidosRequisicoesExtras);
            Assert.Equal(0, usuarios[1].MeusPedidosLimitouRegistro);
            Assert.EndsWith("usuarios?alterado_apos=2026-01-02 03:04:05", respostas.Uris[0]);
            Assert.EndsWith("usuarios?alterado_apos=2026-12-01 10:00:00", respostas.Uris[1]);
        }
    }
}
