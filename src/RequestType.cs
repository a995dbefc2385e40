/*
 * Request-kind enum whose single member, TABELA_PRECO, has value 0.
 */
namespace ApiMercos
{
    public enum RequestType
    {
        TABELA_PRECO,
    };
}
