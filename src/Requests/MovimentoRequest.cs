/*
 * Order payload for the pedidos resource, built on Api.VERSAO_2 where the other requests use
 * VERSAO_1. It repeats the customer's address and company data inline and carries its lines as
 * ItemMovimentoRequest items. As public fields with no factory, it is filled elsewhere. Fields
 * without DataMember are not written by a DataContract-aware serializer: cliente_suframa,
 * condicao_pagamento_id, tipo_pedido_id, forma_pagamento_id, status_custom_id and status_b2b.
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
    public class MovimentoRequest : ModelBaseMercos
    {
        public static string movimentoUri = Api.URL + Api.VERSAO_2 + "pedidos";
        /// <summary>
        /// Holds only the query parameter name; it carries no value of its own.
        /// </summary>
        public static string movimentoParameterUri = "alterado_apos";
        [DataMember()]
        public int id;
        [DataMember()]
        public int cliente_id;
        [DataMember()]
        public string cliente_razao_social;
        [DataMember()]
        public string cliente_nome_fantasia;
        [DataMember()]
        public string cliente_cnpj;
        [DataMember()]
        public string cliente_inscricao_estadual;
        [DataMember()]
        public string cliente_rua;
        [DataMember()]
        public string cliente_numero;
        [DataMember()]
        public string cliente_complemento;
        [DataMember()]
        public string cliente_cep;
        [DataMember()]
        public string cliente_bairro;
        [DataMember()]
        public string cliente_cidade;
        [DataMember()]
        public string cliente_estado;
        public string cliente_suframa;
        [DataMember()]
        public string nome_contato;
        [DataMember()]
        public int representada_id;
        [DataMember()]
        public string representada_nome_fantasia;
        [DataMember()]
        public string representada_razao_social;
        /// <summary>
        /// Left out while 0, so an order with no carrier sends no transportadora_id.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int transportadora_id;
        [DataMember()]
        public int criador_id;
        /// <summary>
        /// A string here, while MovimentoResponse reads the same status back as an int.
        /// </summary>
        [DataMember()]
        public string status;
        [DataMember()]
        public int numero;
        [DataMember()]
        public decimal total;
        [DataMember()]
        public string condicao_pagamento;
        public int condicao_pagamento_id;
        public int tipo_pedido_id;
        public int forma_pagamento_id;
        [DataMember()]
        public DateTime data_emissao;
        [DataMember()]
        public string observacoes;
        public int status_custom_id;
        [DataMember()]
        public int status_faturamento;
        public int status_b2b;
        /// <summary>
        /// Left out while 0, so a freight-free order sends no valor_frete.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public decimal valor_frete;
        [DataMember()]
        public List<ItemMovimentoRequest> itens;

        /// <summary>
        /// The Description of each member matches its numeric value: 0 is cancelled, 1 is a quote
        /// and 2 is an order.
        /// </summary>
        public enum STATUS_PEDIDO_MERCOS
        {
            [Description("0")]
            CANCELADO = 0,
            [Description("1")]
            ORCAMENTO = 1,
            [Description("2")]
            PEDIDO = 2
        }
    }
}
