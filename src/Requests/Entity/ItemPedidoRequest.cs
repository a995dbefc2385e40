/*
 * Data contracts for a line item's quantities per colour and size, and for the promotion discounts
 * applied to it.
 */
using Entity;
using System;
using System.Runtime.Serialization;

namespace ApiMercos.Requests.Entity
{
    [Serializable]
    [DataContract]
    public class ItemMovimentoQtdeGradeRequest
    {
        [DataMember(EmitDefaultValue = false)]
        public string cor { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string tamanho { get; set; }
        /// <summary>
        /// A quantity of 0 equals the default, so EmitDefaultValue = false leaves it out.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public decimal quantidade { get; set; }
    }

    [Serializable]
    [DataContract]
    public class ItemDescontosPromocoesRequest
    {
        /// <summary>
        /// Both fields lack EmitDefaultValue = false, so a zero regra_id or discount is still sent
        /// as 0.
        /// </summary>
        [DataMember]
        public int regra_id { get; set; }
        [DataMember]
        public decimal desconto { get; set; }
    }
}
