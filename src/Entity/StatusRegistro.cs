/*
 * Ativo is zero, so a new record defaults to Ativo.
 */
namespace Entity
{
    public enum StatusRegistro
    {
        Ativo,
        Apagado
    }
}
