/*
 * Checks the builders that turn local entities (Cli_For, Produto, ProdutoPreco, Financeiro_Conta,
 * Movimento, TabelaPreco, Classe) into outgoing request objects. Each test builds an entity in
 * memory, calls one create method on a new request instance, and asserts on the fields that come
 * back. The assertions cover text cut to a maximum length, digits-only or upper-case formatting,
 * decimal rounding, lists left null when there is nothing to send, and the cases in which the
 * excluido flag is set.
 */
using ApiMercos.Requests;
using Entity;
using System;
using System.Linq;
using Xunit;

namespace ApiMercos.Tests
{
    public class RequestsTests
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so Ambiente.iniciar runs before
        /// every test.
        /// </summary>
        public RequestsTests()
        {
            Ambiente.iniciar();
        }

        [Fact]
        public void createClienteRequest_cortaTextosFormataCepSeparaEmailsTelefonesEContatos()
        {
            // The 120-character name is expected back as 100 characters, the masked CEP as its
            // eight digits, the lower-case UF in upper case, and the two semicolon-separated
            // emails as two entries; CNPJ is set here but never asserted.
            var cliente = new Cli_For { IdMercos = 5, Nome = new string('A', 120), CNPJ = "12.345.678/0001-90", CEP = "12.345-678", UF = "sp", Email = "a@x.com;b@x.com", Fone1 = "1111", Fone2 = "2222" };
            // The contact is Apagado while the client is not, so only the contact should come back
            // with excluido set.
            cliente.Contatos.Add(new Cli_For_Contato { Nome = "Ana", Email = "ana@x.com", Telefone = "3333", Status = StatusRegistro.Apagado });

            var request = new ClienteRequest().createClienteRequest(cliente);

            Assert.Equal(5, request.id);
            Assert.Equal(new string('A', 100), request.razao_social);
            Assert.Equal("12345678", request.cep);
            Assert.Equal("SP", request.estado);
            Assert.Equal(new[] { "a@x.com", "b@x.com" }, request.emails.Select(e => e.email));
            Assert.Equal(new[] { "1111", "2222" }, request.telefones.Select(t => t.numero));
            var contato = Assert.Single(request.contatos);
            Assert.Equal("Ana", contato.nome);
            Assert.True(contato.excluido);
            Assert.Equal("ana@x.com", contato.emails.Single().email);
            Assert.Equal("3333", contato.telefones.Single().numero);
            Assert.False(request.excluido);

            // Either Inativo or Status Apagado marks the client excluido; for Apagado the CEP is
            // still sent, but the emails and contacts lists stay null.
            Assert.True(new ClienteRequest().createClienteRequest(new Cli_For { Inativo = true }).excluido);
            var apagado = new ClienteRequest().createClienteRequest(new Cli_For { Status = StatusRegistro.Apagado, CEP = "12345678" });
            Assert.True(apagado.excluido);
            Assert.Equal("12345678", apagado.cep);
            Assert.Null(apagado.emails);
            Assert.Null(apagado.contatos);
        }

        [Fact]
        public void createTransportadora_enviaTelefonesInformadosEExcluiInativa()
        {
            // Only Fone2 is filled, so exactly one phone is expected; a transport company with no
            // phone at all gets a null list rather than an empty one.
            var request = new TransportadoraRequest().createTransportadora(new Cli_For { Nome = "Transp", UF = "rs", Fone2 = "5555", Inativo = true });

            Assert.Equal("Transp", request.nome);
            Assert.Equal("RS", request.estado);
            Assert.Equal("5555", request.telefones.Single().numero);
            Assert.True(request.excluido);
            Assert.Null(new TransportadoraRequest().createTransportadora(new Cli_For()).telefones);
        }

        [Fact]
        public void createProdutoRequest_arredondaEExcluiQuandoNaoSincroniza()
        {
            // The stock of 1.23455 is expected rounded to four places (1.2346) and the gross
            // weight of 2.3455 to three places (2.346).
            var produto = new Produto { IdMercos = 3, Codigo = "P1", Nome = "Produto", Estoque_Atual = 1.23455m, Peso_Bruto = 2.3455m, SincronizaWeb = true, Inativo = true };

            // The 13-character unit is cut to its first 10 characters.
            var request = new ProdutoRequest().createProdutoRequest(produto, "UNIDADE-LONGA", 7);

            Assert.Equal("P1", request.codigo);
            Assert.Equal("0", request.moeda);
            Assert.Equal("UNIDADE-LO", request.unidade);
            Assert.Equal(1.2346m, request.saldo_estoque);
            Assert.Equal(2.346m, request.peso_bruto);
            Assert.Equal(7, request.categoria_id);
            // With SincronizaWeb on, Inativo only clears ativo, and excluido stays false.
            Assert.False(request.excluido);
            Assert.False(request.ativo);

            // Turning SincronizaWeb off marks the product excluido, and a category of 0 must not
            // appear in the serialized JSON at all.
            produto.SincronizaWeb = false;
            request = new ProdutoRequest().createProdutoRequest(produto, "UN", 0);
            Assert.True(request.excluido);
            Assert.Equal(0, request.categoria_id);
            Assert.DoesNotContain("categoria_id", Newtonsoft.Json.JsonConvert.SerializeObject(request));
        }

        [Fact]
        public void createProdutoPrecoRequest_arredondaEEnviaZeroQuandoApagado()
        {
            var preco = new ProdutoPreco { IdMercos = 9, Preco = 10.555m };

            // 10.555 is expected rounded to two places, giving 10.56; once the price is Apagado,
            // the same call must send 0 instead.
            var request = new ProdutoPrecoRequest().createProdutoPrecoRequest(preco, 2, 3);

            Assert.Equal(10.56m, request.preco);
            Assert.Equal(2, request.tabela_id);
            Assert.Equal(3, request.produto_id);
            preco.Status = StatusRegistro.Apagado;
            Assert.Equal(0m, new ProdutoPrecoRequest().createProdutoPrecoRequest(preco, 2, 3).preco);
        }

        [Fact]
        public void createFinanceiroContaRequest_excluiQuitadoOuRenegociado()
        {
            var conta = new Financeiro_Conta { Valor_Final = 50m, Vencimento = new DateTime(2026, 12, 1), Descricao = "Parcela" };

            // The 21-character document number is expected cut to its first 18 characters.
            var request = new FinanceiroContaRequest().createFinanceiroContaRequest(conta, 4, "DOC-1234567890-ABCDEF");

            Assert.Equal("DOC-1234567890-ABC", request.numero_documento);
            Assert.Equal(4, request.cliente_id);
            Assert.False(request.excluido);
            // Both Quitado and Renegociado mark the account excluido, while the default situation
            // used above does not.
            conta.Situacao = SituacaoFinanceiro.Quitado;
            Assert.True(new FinanceiroContaRequest().createFinanceiroContaRequest(conta, 4, "1").excluido);
            conta.Situacao = SituacaoFinanceiro.Renegociado;
            Assert.True(new FinanceiroContaRequest().createFinanceiroContaRequest(conta, 4, "1").excluido);
        }

        [Fact]
        public void FaturamentoRequest_create_usaNotaOuSequencia()
        {
            var movimento = new Movimento { IdMercos = 8, Sequencia = 45, EfetivadoFinanceiroData = new DateTime(2026, 12, 2) };

            // semNota is built before Serie and NumeroNota are set on the same movimento. Without
            // them the invoice number falls back to the Sequencia, 45. With them it becomes
            // Serie-NumeroNota, 1-123, and the sequence still goes into informacoes_adicionais as
            // Seq 45.
            var semNota = new FaturamentoRequest().create(movimento, 99m);
            movimento.Serie = "1";
            movimento.NumeroNota = 123;
            var comNota = new FaturamentoRequest().create(movimento, 99m);

            Assert.Equal("45", semNota.numero_nf);
            Assert.Equal("1-123", comNota.numero_nf);
            Assert.Equal("Seq 45", comNota.informacoes_adicionais);
            Assert.Equal(8, comNota.pedido_id);
            Assert.Equal(99m, comNota.valor_faturado);
        }

        [Fact]
        public void createTabelaPrecoEClasse_enviamTipoENomeEExcluemApagados()
        {
            // The price table is expected to be sent with tipo P. Inativo on the table and Apagado
            // on the class both set excluido.
            var tabela = new TabelaPrecoRequest().createTabelaPrecoRequest(new TabelaPreco { Nome = "Varejo", Inativo = true });
            var classe = new ClasseRequest().createClasseRequest(new Classe { IdMercos = 2, Nome = new string('C', 150), Status = StatusRegistro.Apagado });

            Assert.Equal("P", tabela.tipo);
            Assert.True(tabela.excluido);
            Assert.Equal(2, classe.id);
            // The 150-character class name is cut to 100.
            Assert.Equal(100, classe.nome.Length);
            Assert.True(classe.excluido);
            // A class with default status is not excluido.
            Assert.False(new ClasseRequest().createClasseRequest(new Classe { Nome = "X" }).excluido);
        }
    }
}
