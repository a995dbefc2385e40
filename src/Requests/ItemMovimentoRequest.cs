/*
 * Describes one order line in the payload sent inside MovimentoRequest.itens, as public fields
 * with no factory. Of its fields, cotacao_moeda and descontos_de_politicas lack DataMember, so a
 * DataContract-aware serializer leaves them out.
 */
using ApiMercos.Requests.Entity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace ApiMercos.Requests
{
    [Serializable()]
    [DataContract()]
    public class ItemMovimentoRequest : ModelBaseMercos
    {
        [DataMember()]
        public int id;
        [DataMember()]
        public int produto_id;
        [DataMember()]
        public string produto_codigo;
        [DataMember()]
        public string produto_nome;
        [DataMember()]
        public int tabela_preco_id;
        [DataMember()]
        public decimal quantidade;
        [DataMember()]
        public decimal preco_tabela;
        [DataMember()]
        public decimal preco_liquido;
        public decimal cotacao_moeda;
        [DataMember()]
        public List<ItemMovimentoQtdeGradeRequest> quantidade_grades;
        [DataMember()]
        public List<decimal> descontos_do_vendedor;
        [DataMember()]
        public List<ItemDescontosPromocoesRequest> descontos_de_promocoes;
        public List<decimal> descontos_de_politicas;
        [DataMember()]
        public string observacoes;
        [DataMember()]
        public bool excluido;
        /// <summary>
        /// ipi, tipo_ipi and st are dropped from output while they hold their default, which is 0
        /// or null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public decimal ipi;
        [DataMember(EmitDefaultValue = false)]
        public string tipo_ipi;
        [DataMember(EmitDefaultValue = false)]
        public decimal st;
        [DataMember()]
        public decimal subtotal;

        /// <summary>
        /// Each member carries a one-letter code in its Description: VALOR_REAL (1) carries "P",
        /// and VALOR_PERCENTUAL, implicitly 2, carries "V".
        /// </summary>
        public enum TIPO_IPI
        {
            [Description("P")]
            VALOR_REAL = 1,
            [Description("V")]
            VALOR_PERCENTUAL
        }
    }
}
