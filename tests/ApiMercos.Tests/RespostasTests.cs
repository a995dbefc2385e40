/*
 * Checks the reading and helper side of the integration: discount and surcharge totals on order
 * items, the cancel and invoiced checks on orders, JSON reading and writing through
 * ModelBaseMercos and DateTimeJsonConverter, and request logging by ToolMercos. The log test
 * switches Login.get.VerboseMode on and then off again, so it leaves that setting false for
 * whatever runs afterwards.
 */
using ApiMercos.Requests;
using ApiMercos.Requests.Entity;
using ApiMercos.Responses;
using ApiMercos.Utilities;
using Entity;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace ApiMercos.Tests
{
    public class RespostasTests
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so this setup runs before every
        /// test.
        /// </summary>
        public RespostasTests()
        {
            Ambiente.iniciar();
        }

        /// <summary>
        /// Builds an item of 2 units at a table price of 100, with the given seller discounts plus
        /// one 20% promotion and one 50% policy discount, so each test varies only the seller part.
        /// </summary>
        static ItemMovimentoResponse item(params decimal[] descontosDoVendedor)
        {
            return new ItemMovimentoResponse
            {
                quantidade = 2,
                preco_tabela = 100,
                descontos_do_vendedor = descontosDoVendedor.ToList(),
                descontos_de_promocoes = new List<ItemDescontosPromocoesRequest> { new ItemDescontosPromocoesRequest { desconto = 20 } },
                descontos_de_politicas = new List<ItemDescontosPromocoesRequest> { new ItemDescontosPromocoesRequest { desconto = 50 } }
            };
        }

        [Fact]
        public void itemMovimento_aplicaDescontosEmSequenciaOuSomaAcrescimo()
        {
            var comDesconto = item(10);
            // preco_liquido is set to 36, the price left after the three chained discounts, so it
            // agrees with the discount total asserted below.
            comDesconto.preco_liquido = 36;
            // A seller discount of -100, with the other discounts removed, counts as a 100%
            // surcharge: 100 per unit, 200 for the two units, and no discount.
            var comAcrescimo = item(-100);
            comAcrescimo.descontos_de_promocoes.Clear();
            comAcrescimo.descontos_de_politicas.Clear();

            // 10% de 100 = 10; 20% de 90 = 18; 50% de 72 = 36: 64 por unidade
            Assert.Equal(128m, comDesconto.totalDescontos);
            Assert.Equal(0m, comDesconto.totalAcrescimos);
            // precoUnitario is expected to equal the table price, not the net price.
            Assert.Equal(100m, comDesconto.precoUnitario);
            Assert.Equal(0m, comAcrescimo.totalDescontos);
            Assert.Equal(200m, comAcrescimo.totalAcrescimos);
        }

        [Fact]
        public void movimento_cancelamentoEFaturamento()
        {
            // Status 0 counts as cancelled. Among these cases, isNotFaturadoAndCancelado is true
            // only for status 2 with status_faturamento 1.
            Assert.False(new MovimentoResponse { status = 0 }.isNotCancelado());
            Assert.True(new MovimentoResponse { status = 2, status_faturamento = 1 }.isNotFaturadoAndCancelado());
            Assert.False(new MovimentoResponse { status = 2, status_faturamento = 2 }.isNotFaturadoAndCancelado());
            Assert.False(new MovimentoResponse { status = 0, status_faturamento = 0 }.isNotFaturadoAndCancelado());
        }

        [Fact]
        public void modelBaseMercos_serializaELeRespostas()
        {
            // The client date uses a space between date and time. FromJsonResponse reads a JSON
            // array into a list in which a null categoria_id stays null.
            var cliente = ModelBaseMercos.FromJson<ClienteResponse>("{\"id\":3,\"razao_social\":\"R\",\"ultima_alteracao\":\"2026-12-18 10:20:30\"}");
            var produtos = ModelBaseMercos.FromJsonResponse<ProdutoResponse>("[{\"id\":1,\"categoria_id\":null},{\"id\":2,\"categoria_id\":4}]");

            // ToJson is expected to write the property in camelCase as idMercos, with its value as
            // a string and a space after the colon.
            Assert.Contains("\"idMercos\": \"9\"", new BaseResponse { IdMercos = "9" }.ToJson());
            Assert.Equal(3, cliente.id);
            Assert.Equal(new DateTime(2026, 12, 18, 10, 20, 30), cliente.ultima_alteracao);
            Assert.Equal(new int?[] { null, 4 }, produtos.Select(p => p.categoria_id));
        }

        [Fact]
        public void dateTimeJsonConverter_escreveDataELeDataEHora()
        {
            var conversor = new DateTimeJsonConverter();

            // Writing keeps only the date part, while reading accepts a date with a time and keeps
            // the time.
            Assert.Equal("\"2026-12-18\"", JsonConvert.SerializeObject(new DateTime(2026, 12, 18, 10, 20, 30), conversor));
            Assert.Equal(new DateTime(2026, 12, 18, 10, 20, 30), JsonConvert.DeserializeObject<DateTime>("\"2026-12-18 10:20:30\"", conversor));
        }

        [Fact]
        public void logDeRequisicao_gravadoSomenteEmModoVerboso()
        {
            // Each URL gets a new Guid, so log lines left by earlier runs on the same day cannot
            // satisfy or break the assertions.
            string ligado = "http://log/" + Guid.NewGuid(), desligado = "http://log/" + Guid.NewGuid();

            Login.get.VerboseMode = true;
            // The three-argument call logs a request body and the two-argument call logs a
            // response; both are made while verbose mode is on.
            ToolMercos.saveLogRequest(ligado, "{}", "resposta");
            ToolMercos.saveLogRequest(ligado + "/get", "resposta");
            Login.get.VerboseMode = false;
            // With verbose mode off, neither overload may write anything containing this URL.
            ToolMercos.saveLogRequest(desligado, "{}", "resposta");
            ToolMercos.saveLogRequest(desligado, "resposta");

            // a pasta do log é escrita com '\': fora do Windows ela fica ao lado da pasta da aplicação
            string pasta = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'));
            // Log files are named with today's date as yyyyMMdd and are searched in every
            // subfolder.
            var logs = Directory.GetFiles(pasta, "*" + DateTime.Now.ToString("yyyyMMdd") + ".txt", SearchOption.AllDirectories)
                .Select(File.ReadAllText).ToList();
            Assert.Contains(logs, l => l.Contains("URL: " + ligado + Environment.NewLine + "REQUEST: {}"));
            Assert.Contains(logs, l => l.Contains("URL: " + ligado + "/get" + Environment.NewLine + "RESPONSE: resposta"));
            Assert.DoesNotContain(logs, l => l.Contains(desligado));
        }
    }
}
