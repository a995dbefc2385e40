/*
 * A product as returned by the API. It carries pricing, unit, NCM code, weight and the IPI type,
 * along with colour and size grid lists. Of its fields, categoria_id is nullable and
 * ultima_alteracao records the remote side's last change.
 */
using System;
using System.Collections.Generic;

namespace ApiMercos.Responses
{
    public class ProdutoResponse : BaseResponse
    {
        public string codigo { get; set; }
        public string nome { get; set; }
        public decimal comissao { get; set; }
        public decimal preco_tabela { get; set; }
        public string moeda { get; set; }
        public string unidade { get; set; }
        public bool excluido { get; set; }
        public bool ativo { get; set; }
        public string codigo_ncm { get; set; }
        public decimal peso_bruto { get; set; }
        public string observacoes { get; set; }
        public int id { get; set; }
        public string tipo_ipi { get; set; }
        public List<string> grade_cores { get; set; }
        public List<string> grade_tamanhos { get; set; }
        public DateTime ultima_alteracao { get; set; }
        public int? categoria_id { get; set; }
    }
}
