/*
 * Builds the body that changes an order's status on the API's version-1 pedidos resource, holding
 * a status id and an annotation, and created through the static create factory.
 */
using System;

namespace ApiMercos.Requests
{
    [Serializable()]
    public class AlterarStatusPedidoMercosRequest : ModelBaseMercos
    {
        public static string alterarStatusUri = Api.URL + Api.VERSAO_1 + "pedidos";

        public int status_id { get; set; }
        public string anotacao { get; set; }

        public static AlterarStatusPedidoMercosRequest create(int idSituacaoMercos, string nome)
        {
            var ret = new AlterarStatusPedidoMercosRequest();
            ret.status_id = idSituacaoMercos;
            // The second argument, although named nome, is stored as the annotation text.
            ret.anotacao = nome;

            return ret;
        }
    }
}
