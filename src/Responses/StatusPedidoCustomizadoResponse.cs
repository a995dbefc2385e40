/*
 * Carries only the id the API returns for a custom order status.
 */
namespace ApiMercos.Responses
{
    public class StatusPedidoCustomizadoResponse : BaseResponse
    {
        public int id { get; set; }
    }
}
