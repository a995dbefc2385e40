/*
 * Response-format enum with one member, JSON, valued 0.
 */
namespace ApiMercos
{
    public enum ResponseType
    {
        JSON
    };
}
