/*
 * Three internal states with no explicit values, so declaration order numbers them NaoFaturado 0,
 * FaturadoParcialmente 1, Faturado 2.
 */
namespace ApiMercos.Enums
{
    internal enum StatusFaturamentoMercosEnumerator
    {
        NaoFaturado,
        FaturadoParcialmente,
        Faturado
    }
}
