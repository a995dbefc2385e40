/*
 * Builds one product price entry for a given price table on the API's version-1
 * produtos_tabela_preco resource. The caller supplies both remote ids, and a deleted local price
 * is sent as zero.
 */
using Entity;
using System;
using System.Runtime.Serialization;
using Util.Extensions;

namespace ApiMercos.Requests
{
    [Serializable()]
    [DataContract()]
    public class ProdutoPrecoRequest : ModelBaseMercos
    {
        public static string produtoPrecoUri = Api.URL + Api.VERSAO_1 + "produtos_tabela_preco";
        public static string produtoPrecoParameterUri = "alterado_apos";
        public int id { get; set; }
        [DataMember()]
        public decimal? preco { get; set; }
        [DataMember()]
        public int produto_id { get; set; }
        [DataMember()]
        public int tabela_id { get; set; }

        public ProdutoPrecoRequest createProdutoPrecoRequest(ProdutoPreco produtoPreco, int tabela_id, int produto_id)
        {
            var ret = new ProdutoPrecoRequest();
            ret.id = produtoPreco.IdMercos;
            // Rounds to 2 places with halves away from zero, so 10.125 becomes 10.13, whereas
            // banker's rounding would give 10.12.
            ret.preco = Math.Round(produtoPreco.Preco, 2, MidpointRounding.AwayFromZero);
            ret.produto_id = produto_id;
            ret.tabela_id = tabela_id;

            // Deletion is expressed as a zero price, overwriting the rounded value, since the type
            // has no excluido field.
            if (produtoPreco.Status.isApagado())
                ret.preco = 0;

            return ret;
        }
    }
}
