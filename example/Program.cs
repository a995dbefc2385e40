using ApiMercos;
using ApiMercos.Providers;
using ApiMercos.Requests;
using Entity;
using System;

namespace Exemplo
{
    /// <summary>
    /// Envia uma categoria, um cliente e um produto ao Mercos e lista os produtos alterados desde ontem.
    /// Uso: Exemplo.exe &lt;url base&gt; &lt;company token&gt;
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            // Antes de qualquer request: as URIs são montadas a partir da URL base.
            ConnectionMercosCore.singleton.UrlBase = args[0];
            ConnectionMercosCore.singleton.CompanyToken = Guid.Parse(args[1]);

            var categoria = new ClasseProvider().insertClasse(new ClasseRequest().createClasseRequest(new Classe { Nome = "Bebidas" }));
            Console.WriteLine("Categoria enviada, id Mercos: " + categoria.IdMercos);

            var cli_for = new Cli_For { Nome = "Mercado Exemplo Ltda", CNPJ = "12.345.678/0001-90", CEP = "89010-000", Cidade = "Blumenau", UF = "sc", Email = "compras@exemplo.com.br" };
            var cliente = new ClienteProvider().insertCliente(new ClienteRequest().createClienteRequest(cli_for));
            Console.WriteLine("Cliente enviado, id Mercos: " + cliente.IdMercos);

            var item = new Produto { Codigo = "REF-01", Nome = "Refrigerante 2L", Estoque_Atual = 48, Peso_Bruto = 2.1m, SincronizaWeb = true };
            var produto = new ProdutoProvider().insertProduto(new ProdutoRequest().createProdutoRequest(item, "UN", int.Parse(categoria.IdMercos)));
            Console.WriteLine("Produto enviado, id Mercos: " + produto.IdMercos);

            foreach (var alterado in new ProdutoProvider().getProdutoMercos(DateTime.Today.AddDays(-1)))
                Console.WriteLine($"Produto alterado: {alterado.id} {alterado.codigo} {alterado.nome} (categoria {alterado.categoria_id}, {alterado.ultima_alteracao:yyyy-MM-dd HH:mm:ss})");
        }
    }
}
