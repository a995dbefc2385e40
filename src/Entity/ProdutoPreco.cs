/*
 * Price entry with a Mercos id, a decimal price and a status.
 */
namespace Entity
{
    public class ProdutoPreco
    {
        public int IdMercos { get; set; }
        public decimal Preco { get; set; }
        public StatusRegistro Status { get; set; }
    }
}
