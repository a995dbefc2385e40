/*
 * Data contract for a product sent to the Mercos API, plus a builder that fills it from a local
 * Produto and the static URI and query name used by the product provider. Members marked
 * DataMember go into the body. Those with EmitDefaultValue = false are dropped when zero or false.
 * Members without the attribute, such as id, stay out of the body.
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
    public class ProdutoRequest: ModelBaseMercos
    {
        /// <summary>
        /// Not a data member; the provider puts it in the URI for updates.
        /// </summary>
        public int id { get; set; }
        [DataMember]
        public string codigo { get; set; }
        [DataMember]
        public string nome { get; set; }
        /// <summary>
        /// With EmitDefaultValue = false, a zero commission is omitted rather than sent as 0.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public decimal comissao { get; set; }
        [DataMember]
        public decimal preco_tabela { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public decimal preco_minimo { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public decimal ipi { get; set; }
        public string tipo_ipi { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public decimal st { get; set; }
        [DataMember]
        public string moeda { get; set; }
        [DataMember]
        public string unidade { get; set; }
        [DataMember]
        public decimal saldo_estoque { get; set; }
        [DataMember]
        public string observacoes { get; set; }
        [DataMember]
        public bool excluido { get; set; }
        [DataMember]
        public bool ativo { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public int categoria_id { get; set; }
        [DataMember]
        public string codigo_ncm { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public decimal multiplo { get; set; }
        [DataMember]
        public decimal peso_bruto { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public decimal largura { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public decimal altura { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public decimal comprimento { get; set; }
        /// <summary>
        /// These three flags and tipo_ipi have no DataMember, so they never reach the body.
        /// </summary>
        public bool peso_dimensoes_unitario { get; set; }
        public bool exibir_no_b2b { get; set; }
        public bool precos_especificos { get; set; }
        [DataMember]
        public bool fracionado { get; set; }

        /// <summary>
        /// Builds and returns a new request; the instance it is called on is left unchanged. Fields
        /// it does not set keep their defaults, so preco_minimo, ipi, st and the dimensions stay
        /// zero and are omitted.
        /// </summary>
        public ProdutoRequest createProdutoRequest(Produto produto, string unidade_produto, int categoria)
        {
            ProdutoRequest produtoRequest = new ProdutoRequest();

            produtoRequest.id = produto.IdMercos;
            produtoRequest.codigo = produto.getCodigo_PadraoFilial;
            produtoRequest.nome = produto.Nome.formatMaxLenght(100);
            produtoRequest.comissao = produto.Comissao_Perc;
            // preco_tabela has no EmitDefaultValue = false, so 0 is sent explicitly.
            produtoRequest.preco_tabela = 0;
            produtoRequest.moeda = TIPO_MOEDA.REAL.toStringDescription();
            produtoRequest.unidade = unidade_produto.formatMaxLenght(10);
            produtoRequest.saldo_estoque = produto.Estoque_Atual.getRound(4);
            // A product is marked excluded when its local status is deleted or when it is not
            // synced to the web, so both cases look the same to the API.
            produtoRequest.excluido = produto.Status.isApagado() || (produto.SincronizaWeb == false);
            produtoRequest.ativo = !produto.Inativo;
            produtoRequest.codigo_ncm = produto.NCM;
            produtoRequest.peso_bruto = produto.Peso_Bruto.getRound(3);
            produtoRequest.observacoes = produto.Obs.formatMaxLenght(500);
            produtoRequest.fracionado = produto.Fracionado;

            // A zero category leaves categoria_id at its default 0, which is then omitted.
            if (categoria.isNotZero())
                produtoRequest.categoria_id = categoria;

            return produtoRequest;
        }

        /// <summary>
        /// moeda receives the Description text of a member, not its numeric value.
        /// </summary>
        public enum TIPO_MOEDA
        {
            [Description("0")]
            REAL = 0,
            [Description("1")]
            DOLAR = 1,
            [Description("2")]
            EURO = 2
        }

        /// <summary>
        /// Static and not readonly; the value is built from Api.URL and Api.VERSAO_1.
        /// </summary>
        public static string produtoUri = Api.URL + Api.VERSAO_1 + "produtos";
        public static string produtoParameterUri = "alterado_apos";
    }
}
