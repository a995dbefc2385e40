/*
 * Carries a status name, empty by default, from which the tests create a custom order status.
 */
namespace Entity.Models.View.MercosViewModels
{
    public class SituacaoMovimentoMercosViewModel
    {
        public string SituacaoNome { get; set; }

        public SituacaoMovimentoMercosViewModel()
        {
            SituacaoNome = string.Empty;
        }
    }
}
