/*
 * A category as returned by the API: id, name and deletion flag.
 */
namespace ApiMercos.Responses
{
    public class ClasseResponse : BaseResponse
    {
        public int id { get; set; }
        public string nome { get; set; }
        public bool excluido { get; set; }
    }
}
