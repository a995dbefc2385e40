/*
 * Data contract for a price table sent to the Mercos API, with a builder that fills it from a
 * local TabelaPreco and the URI of the tables endpoint.
 */
using Entity;
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Util.Extensions;

namespace ApiMercos.Requests
{
    [Serializable]
    [DataContract]
    public class TabelaPrecoRequest: ModelBaseMercos
    {
        /// <summary>
        /// Without DataMember, the id stays out of the body.
        /// </summary>
        public int id { get; set; }
        [DataMember]
        public string nome { get; set; }
        [DataMember]
        public string tipo { get; set; }
        /// <summary>
        /// acrescimo and desconto are always written, and the builder never sets them, so built
        /// requests send 0 for both.
        /// </summary>
        [DataMember]
        public decimal acrescimo { get; set; }
        [DataMember]
        public decimal desconto { get; set; }
        [DataMember]
        public bool excluido { get; set; }

        /// <summary>
        /// Values start at 1; tipo takes the Description letter, not the number.
        /// </summary>
        public enum TIPO_TABELA_PRECO
        {
            [Description("P")]
            PRECO_LIVRE = 1,
            [Description("A")]
            ACRESCIMO = 2,
            [Description("D")]
            DESCONTO = 3
        }

        public TabelaPrecoRequest createTabelaPrecoRequest(TabelaPreco tabelaPreco)
        {
            TabelaPrecoRequest tabelaPrecoRequest = new TabelaPrecoRequest();
            tabelaPrecoRequest.id = tabelaPreco.IdMercos;
            tabelaPrecoRequest.nome = tabelaPreco.Nome.formatMaxLenght(100);
            // Every table built here is given the PRECO_LIVRE type.
            tabelaPrecoRequest.tipo = TIPO_TABELA_PRECO.PRECO_LIVRE.toStringDescription();
            // Deleted tables and inactive tables are both sent as excluded.
            tabelaPrecoRequest.excluido = tabelaPreco.Status.isApagado() || tabelaPreco.Inativo;

            return tabelaPrecoRequest;
        }

        public static string tabelaPrecoUri = Api.URL + Api.VERSAO_1 + "tabelas_preco";
    }
}
