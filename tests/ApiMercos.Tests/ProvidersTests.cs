/*
 * Integration tests that drive each provider over HTTP against the ServidorMercos that Ambiente
 * starts, then read the result back through a provider or a raw GET. The server keeps every record
 * in memory for the whole run. It hands out ids from one counter shared by all resources. The
 * tests run one at a time, so each test creates its own data, finds it by id and does not rely on
 * exact totals. With a page size of 2, any list of three or more records spans several pages.
 */
using ApiMercos.Providers;
using ApiMercos.Requests;
using ApiMercos.Responses;
using Entity;
using Entity.Models.View.MercosViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using Util.Exceptions;
using Xunit;

namespace ApiMercos.Tests
{
    /// <summary>Cada trabalho dos providers contra o substituto da API do Mercos (stubs/MercosStub).</summary>
    public class ProvidersTests
    {
        /// <summary>
        /// This date is earlier than any ultima_alteracao the server stamps from the current clock,
        /// so a list from INICIO returns every record of the resource.
        /// </summary>
        static readonly DateTime INICIO = new DateTime(2000, 1, 1);

        public ProvidersTests()
        {
            Ambiente.iniciar();
        }

        /// <summary>
        /// Raw GET of uri/id through Api, used to see what the server stored without calling a
        /// provider's read method.
        /// </summary>
        static T ler<T>(string uri, string id) where T : BaseResponse, new()
        {
            return new Api().requestGet<T>(HttpMethod.Get, new StringBuilder(uri + "/" + id));
        }

        /// <summary>
        /// The server refuses a client without razao_social or cnpj, so both the name and the CNPJ
        /// are filled. The method returns the new id.
        /// </summary>
        static int inserirCliente(string nome)
        {
            var cliente = new Cli_For { Nome = nome, CNPJ = "12345678000190", UF = "sc" };
            return int.Parse(new ClienteProvider().insertCliente(new ClienteRequest().createClienteRequest(cliente)).IdMercos);
        }

        /// <summary>
        /// The server requires both codigo and nome, so Codigo is built from the name. The category
        /// passed is 0.
        /// </summary>
        static int inserirProduto(string nome)
        {
            var produto = new Produto { Codigo = "C-" + nome, Nome = nome, SincronizaWeb = true };
            return int.Parse(new ProdutoProvider().insertProduto(new ProdutoRequest().createProdutoRequest(produto, "UN", 0)).IdMercos);
        }

        /// <summary>
        /// Posted straight through Api. The server's order resource requires no fields, so
        /// cliente_id 1 need not exist.
        /// </summary>
        static int inserirPedido(decimal total, params ItemMovimentoRequest[] itens)
        {
            var pedido = new MovimentoRequest { cliente_id = 1, status = "2", total = total, data_emissao = DateTime.Today, itens = itens.ToList() };
            return int.Parse(new Api().requestPost<BaseResponse, MovimentoRequest>(HttpMethod.Post, new StringBuilder(MovimentoRequest.movimentoUri), pedido).IdMercos);
        }

        /// <summary>
        /// Inserts a category, renames it by PUT using the returned id, then reads the new name
        /// back.
        /// </summary>
        [Fact]
        public void categoria_insereEAltera()
        {
            var provider = new ClasseProvider();
            var request = new ClasseRequest().createClasseRequest(new Classe { Nome = "Bebidas" });

            request.id = int.Parse(provider.insertClasse(request).IdMercos);
            request.nome = "Bebidas frias";
            provider.putClasse(request);

            Assert.Equal("Bebidas frias", ler<ClasseResponse>(ClasseRequest.classeUri, request.id.ToString()).nome);
        }

        /// <summary>
        /// Three clients with a page size of 2 force paging, and the list must contain all three
        /// ids with no id twice. The server keeps only records strictly after alterado_apos and
        /// stamps each write at least one second after the previous one. Paging from the last
        /// record therefore neither repeats nor skips a record.
        /// </summary>
        [Fact]
        public void cliente_insereAlteraLeEListaEmPaginas()
        {
            var provider = new ClienteProvider();
            var ids = new[] { "Cliente A", "Cliente B", "Cliente C" }.Select(inserirCliente).ToList();
            var cliente = new Cli_For { IdMercos = ids[0], Nome = "Cliente A Ltda", CNPJ = "12345678000190", UF = "pr", Email = "a@a.com" };

            provider.putCliente(new ClienteRequest().createClienteRequest(cliente));
            var lido = provider.getClienteMercos(cliente);
            var lista = provider.listClienteMercos(INICIO);

            Assert.Equal("Cliente A Ltda", lido.razao_social);
            // The lowercase UF "pr" is expected back as "PR".
            Assert.Equal("PR", lido.estado);
            Assert.Equal("a@a.com", lido.emails.Single().email);
            Assert.True(lista.Count > Ambiente.TAMANHO_PAGINA);
            Assert.Subset(new HashSet<int>(lista.Select(c => c.id)), new HashSet<int>(ids));
            Assert.Equal(lista.Count, lista.Select(c => c.id).Distinct().Count());
        }

        [Fact]
        public void transportadora_insereEAltera()
        {
            var provider = new TransportadoraProvider();
            // Fone1 is expected to become the single telefones entry.
            var request = new TransportadoraRequest().createTransportadora(new Cli_For { Nome = "Transp", UF = "sp", Fone1 = "1111" });

            request.id = int.Parse(provider.insertTransportadora(request).IdMercos);
            request.cidade = "Campinas";
            provider.putTransportadora(request);

            var lida = ler<TransportadoraResponse>(TransportadoraRequest.transportadoraUri, request.id.ToString());
            Assert.Equal("Campinas", lida.cidade);
            Assert.Equal("1111", lida.telefones.Single().numero);
        }

        /// <summary>
        /// The server checks that cliente_id is a stored client, so a client is created first.
        /// After Situacao is set to Quitado and sent by PUT, the title is expected to read back as
        /// excluido.
        /// </summary>
        [Fact]
        public void titulo_insereAlteraELe()
        {
            var provider = new FinanceiroContaProvider();
            var conta = new Financeiro_Conta { Valor_Final = 150.5m, Vencimento = new DateTime(2027, 1, 10), Descricao = "Parcela 1" };
            var request = new FinanceiroContaRequest().createFinanceiroContaRequest(conta, inserirCliente("Devedor"), "NF-1");

            conta.IdMercos = request.id = int.Parse(provider.insertFinanceiroConta(request).IdMercos);
            conta.Situacao = SituacaoFinanceiro.Quitado;
            provider.putFinanceiroConta(new FinanceiroContaRequest().createFinanceiroContaRequest(conta, request.cliente_id, "NF-1"));
            var lido = provider.getFinanceiroContaMercos(conta);

            Assert.Equal(150.5m, lido.valor);
            Assert.Equal(new DateTime(2027, 1, 10), lido.data_vencimento);
            Assert.True(lido.excluido);
        }

        /// <summary>
        /// Three products force paging. The updated product must carry its new name and unit and
        /// must come last, because the server orders by ultima_alteracao and the PUT is the latest
        /// product write.
        /// </summary>
        [Fact]
        public void produto_insereAlteraEListaEmPaginas()
        {
            var ids = new[] { "Arroz", "Feijao", "Milho" }.Select(inserirProduto).ToList();
            var produto = new Produto { IdMercos = ids[1], Codigo = "C-Feijao", Nome = "Feijao preto", SincronizaWeb = true };

            new ProdutoProvider().putProduto(new ProdutoRequest().createProdutoRequest(produto, "KG", 0));
            var lista = new ProdutoProvider().getProdutoMercos(INICIO);

            Assert.True(lista.Count > Ambiente.TAMANHO_PAGINA);
            Assert.Subset(new HashSet<int>(lista.Select(p => p.id)), new HashSet<int>(ids));
            var alterado = lista.Single(p => p.id == ids[1]);
            Assert.Equal("Feijao preto", alterado.nome);
            Assert.Equal("KG", alterado.unidade);
            Assert.Equal(alterado, lista.Last());
        }

        /// <summary>
        /// Setting Inativo and sending a PUT is expected to mark the table as excluido, with tipo
        /// "P" and the name unchanged.
        /// </summary>
        [Fact]
        public void tabelaPreco_insereAlteraELe()
        {
            var provider = new TabelaPrecoProvider();
            var tabela = new TabelaPreco { Nome = "Atacado" };
            var request = new TabelaPrecoRequest().createTabelaPrecoRequest(tabela);

            tabela.IdMercos = request.id = int.Parse(provider.insertTabelaPreco(request).IdMercos);
            tabela.Inativo = true;
            provider.putTabelaPreco(new TabelaPrecoRequest().createTabelaPrecoRequest(tabela));
            var lida = provider.getTabelaPrecoMercos(tabela);

            Assert.Equal("Atacado", lida.nome);
            Assert.Equal("P", lida.tipo);
            Assert.True(lida.excluido);
        }

        /// <summary>
        /// The server rejects a price whose produto_id or tabela_id is not stored, so both records
        /// are created first.
        /// </summary>
        [Fact]
        public void preco_insereAlteraELista()
        {
            var provider = new ProdutoPrecoProvider();
            int produto = inserirProduto("Cafe");
            int tabela = int.Parse(new TabelaPrecoProvider().insertTabelaPreco(new TabelaPrecoRequest { nome = "Varejo" }).IdMercos);
            var preco = new ProdutoPreco { Preco = 9.999m };

            preco.IdMercos = int.Parse(provider.insertProdutoPreco(new ProdutoPrecoRequest().createProdutoPrecoRequest(preco, tabela, produto)).IdMercos);
            preco.Preco = 12.345m;
            provider.putProdutoPreco(new ProdutoPrecoRequest().createProdutoPrecoRequest(preco, tabela, produto));

            var lido = provider.getPrecosMercos(INICIO).Single(p => p.id == preco.IdMercos);
            // 12.345 must come back as 12.35, which is midpoint rounding away from zero; banker's
            // rounding would give 12.34.
            Assert.Equal(12.35m, lido.preco);
            Assert.Equal(tabela, lido.tabela_id);
            Assert.Equal(produto, lido.produto_id);
        }

        [Fact]
        public void usuario_lista()
        {
            // The server requires no fields for users, so a bare POST succeeds. The newest write
            // is last in the list because the server sorts by ultima_alteracao.
            new Api().requestPost<BaseResponse, UsuarioRequest>(HttpMethod.Post, new StringBuilder(UsuarioRequest.usuarioUri), new UsuarioRequest { nome = "Vendedor", email = "v@x.com" });

            var usuario = new UsuarioProvider().getUsuario(INICIO).Last();

            Assert.Equal("Vendedor", usuario.nome);
            Assert.Equal("v@x.com", usuario.email);
        }

        /// <summary>
        /// One item of two units at 100 with 10 off gives a total of 180. The discount total is
        /// expected to be 20 and the unit price to equal the table price of 100.
        /// </summary>
        [Fact]
        public void pedido_leEListaComItensETotais()
        {
            var item = new ItemMovimentoRequest { produto_id = 1, quantidade = 2, preco_tabela = 100, preco_liquido = 90, descontos_do_vendedor = new List<decimal> { 10 } };
            int id = inserirPedido(180, item);

            var pedido = new MovimentoProvider().getMovimento(id);
            var listado = new MovimentoProvider().listMovimentosByDate(INICIO).Single(p => p.id == id);

            Assert.Equal(180m, pedido.total);
            Assert.True(pedido.isNotCancelado());
            var lido = Assert.Single(pedido.itens);
            // When the server stores an order, it fills each missing discount list with an empty
            // array, so descontos_de_politicas reads back empty.
            Assert.Empty(lido.descontos_de_politicas);
            Assert.Equal(20m, lido.totalDescontos);
            Assert.Equal(100m, lido.precoUnitario);
            // The GET and the list must report the same ultima_alteracao.
            Assert.Equal(pedido.ultima_alteracao, listado.ultima_alteracao);
        }

        /// <summary>
        /// Creates a custom status, applies it to a new order and looks for status_custom_id in the
        /// raw JSON. An unknown status id makes the server answer 412, which is expected as
        /// ExceptionFP. An unknown order gives a 404 with "Pedido não encontrado", which is
        /// expected as a plain Exception. The test assumes the shared id counter stays below
        /// 999999.
        /// </summary>
        [Fact]
        public void statusPedido_criaEAplicaAoPedido()
        {
            var provider = new StatusPedidoCustomizadoProvider();
            int idPedido = inserirPedido(10);

            string idStatus = provider.create(StatusPedidoCustomizadoRequest.create(new SituacaoMovimentoMercosViewModel { SituacaoNome = "Separando" })).IdMercos;
            provider.setStatusPedido(idPedido, AlterarStatusPedidoMercosRequest.create(int.Parse(idStatus), "Em separação"));

            Assert.Contains("\"status_custom_id\":" + idStatus, new MovimentoProvider().getMovimento(idPedido).JsonResponse);
            Assert.Throws<ExceptionFP>(() => provider.setStatusPedido(idPedido, AlterarStatusPedidoMercosRequest.create(999999, "?")));
            Assert.Contains("Pedido não encontrado", Assert.Throws<Exception>(() => provider.setStatusPedido(999999, AlterarStatusPedidoMercosRequest.create(int.Parse(idStatus), "?"))).Message);
        }

        /// <summary>
        /// The order total is 100. Billing 40 leaves the billed sum below the total, so the server
        /// sets status_faturamento to 1. Another 60 reaches 100, which gives 2 and turns
        /// isNotFaturadoAndCancelado false.
        /// </summary>
        [Fact]
        public void faturamento_faturaParcialEDepoisTotal()
        {
            var movimento = new Movimento { IdMercos = inserirPedido(100), Sequencia = 12, EfetivadoFinanceiroData = DateTime.Today };
            var provider = new FaturamentoProvider();

            Assert.NotEmpty(provider.post(new FaturamentoRequest().create(movimento, 40)).IdMercos);
            var parcial = new MovimentoProvider().getMovimento(movimento.IdMercos);
            provider.post(new FaturamentoRequest().create(movimento, 60));
            var total = new MovimentoProvider().getMovimento(movimento.IdMercos);

            Assert.Equal(1, parcial.status_faturamento);
            Assert.True(parcial.isNotFaturadoAndCancelado());
            Assert.Equal(2, total.status_faturamento);
            Assert.False(total.isNotFaturadoAndCancelado());
        }

        [Fact]
        public void erroDeValidacao_nomeiaOCampo()
        {
            // A new Classe has an empty Nome, which the server treats as missing and answers with
            // a 412 naming the field.
            var erro = Assert.Throws<ExceptionFP>(() => new ClasseProvider().insertClasse(new ClasseRequest().createClasseRequest(new Classe())));

            Assert.Contains("\"campo\":\"nome\"", erro.Message);
        }

        [Fact]
        public void companyTokenErrado_naoAutorizado()
        {
            // This changes the shared token, so the finally block must restore it or every later
            // test would get a 401.
            ConnectionMercosCore.singleton.CompanyToken = Guid.NewGuid();
            try
            {
                Assert.Contains("GET: Sem permissão", Assert.Throws<ExceptionFP>(() => new ProdutoProvider().getProdutoMercos(INICIO)).Message);
            }
            finally
            {
                ConnectionMercosCore.singleton.CompanyToken = Ambiente.CompanyToken;
            }
        }
    }
}
