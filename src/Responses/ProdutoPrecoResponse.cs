/*
 * A product price entry as returned by the API: nullable price, table and product ids, deletion
 * flag, colour and size grid lists, and the last-change timestamp.
 */
using System;
using System.Collections.Generic;

namespace ApiMercos.Responses
{
    public class ProdutoPrecoResponse : BaseResponse
    {
        public int id { get; set; }
        public decimal? preco { get; set; }
        public int tabela_id { get; set; }
        public int produto_id { get; set; }
        public bool excluido { get; set; }
        public List<string> grade_cores { get; set; }
        public List<string> grade_tamanhos { get; set; }
        public DateTime ultima_alteracao { get; set; }
    }
}
