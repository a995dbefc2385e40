/*
 * A price table as returned by the API: id, name, type and deletion flag.
 */
namespace ApiMercos.Responses
{
    public class TabelaPrecoResponse : BaseResponse
    {
        public int id { get; set; }
        public string nome { get; set; }
        public string tipo { get; set; }
        public bool excluido { get; set; }
    }
}
