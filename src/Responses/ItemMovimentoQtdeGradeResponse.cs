/*
 * Reply type adding three public fields, cor, tamanho and quantidade, which Newtonsoft fills like
 * properties.
 */
namespace ApiMercos.Responses
{
    public class ItemMovimentoQtdeGradeResponse : BaseResponse
    {
        public string cor;
        public string tamanho;
        public decimal quantidade;
    }
}
