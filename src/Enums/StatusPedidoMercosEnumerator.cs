/*
 * Public enum of three states valued by declaration order: Cancelado 0, Orcamento 1, Pedido 2.
 */
namespace ApiMercos.Enums
{
    public enum StatusPedidoMercosEnumerator
    {
        Cancelado,
        Orcamento,
        Pedido,
    }
}
