/*
 * An order line as returned by the API, with derived totals that rebuild the discount per unit
 * from the seller, promotion and policy percentages.
 */
using ApiMercos.Requests.Entity;
using System.Collections.Generic;
using Util.Extensions;

namespace ApiMercos.Responses
{
    public class ItemMovimentoResponse : BaseResponse
    {
        public int id;
        public int produto_id;
        public string produto_codigo;
        public string produto_nome;
        public int tabela_preco_id;
        public decimal quantidade;
        public decimal preco_tabela;
        public decimal preco_liquido;
        public decimal cotacao_moeda;
        public List<ItemMovimentoQtdeGradeRequest> quantidade_grades;
        public List<decimal> descontos_do_vendedor;
        public List<ItemDescontosPromocoesRequest> descontos_de_promocoes;

        public List<ItemDescontosPromocoesRequest> descontos_de_politicas;

        public string observacoes;
        public bool excluido;
        public decimal ipi;
        public string tipo_ipi;
        public decimal st;
        public decimal subtotal;

        /// <summary>
        /// Each percentage applies to whatever is left of preco_tabela after the earlier ones, so
        /// the discounts compound. With preco_tabela 100 and seller discounts 10 then 5, the total
        /// is 10, then 10 + 90×5/100 = 14.5. A negative percentage pushes the total below zero,
        /// which represents a surcharge. All three lists must be non-null. The sum is recomputed on
        /// every access.
        /// </summary>
        private decimal calcDescontos
        {
            get
            {
                decimal total = 0;

                foreach (decimal percentual in this.descontos_do_vendedor)
                    total += (this.preco_tabela - total) * percentual / 100;

                foreach (var desconto in this.descontos_de_promocoes)
                    total += (this.preco_tabela - total) * desconto.desconto / 100;

                foreach (var desconto in this.descontos_de_politicas)
                    total += (this.preco_tabela - total) * desconto.desconto / 100;

                return total;
            }
        }

        /// <summary>
        /// A positive per-unit amount times quantidade: 14.5 × 3 = 43.5. Otherwise 0.
        /// </summary>
        public decimal totalDescontos => calcDescontos.isGreaterThanZero() ? this.quantidade * (calcDescontos) : decimal.Zero;

        /// <summary>
        /// Set only when the per-unit amount is zero or negative; that amount is made positive
        /// through toPositiveValue and multiplied by quantidade.
        /// </summary>
        public decimal totalAcrescimos => calcDescontos.isGreaterThanZero() ? decimal.Zero : this.quantidade * (calcDescontos).toPositiveValue();

        /// <summary>
        /// Adds the per-unit discount back onto the net price, so 85.5 + 14.5 gives 100.
        /// </summary>
        public decimal precoUnitario => this.preco_liquido + calcDescontos;
    }
}
