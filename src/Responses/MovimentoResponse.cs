/*
 * An order as returned by the API, with its lines as ItemMovimentoResponse. Here the status is an
 * int, and two helpers test it against the Mercos status enums.
 */
using ApiMercos.Enums;
using System;
using System.Collections.Generic;
using Util.Extensions;
using static ApiMercos.Requests.MovimentoRequest;

namespace ApiMercos.Responses
{
    public class MovimentoResponse : BaseResponse
    {
        /// <summary>
        /// Has no counterpart in MovimentoRequest.
        /// </summary>
        public int filialDemander;
        public int cliente_id;
        public string cliente_razao_social;
        public string cliente_nome_fantasia;
        public string cliente_cnpj;
        public string cliente_inscricao_estadual;
        public string cliente_rua;
        public string cliente_numero;
        public string cliente_complemento;
        public string cliente_cep;
        public string cliente_bairro;
        public string cliente_cidade;
        public string cliente_estado;
        public string nome_contato;
        public int numero;
        public int representada_id;
        public string representada_nome_fantasia;
        public string representada_razao_social;
        public int status;
        public decimal total;
        public string condicao_pagamento;
        public DateTime data_emissao;
        public DateTime data_criacao;
        public DateTime ultima_alteracao;
        public string observacoes;
        public decimal valor_frete;
        public List<ItemMovimentoResponse> itens;
        public int criador_id;
        public int id;
        public int transportadora_id;
        public int status_faturamento;

        /// <summary>
        /// True for any status other than Cancelado converted through toInt.
        /// </summary>
        public bool isNotCancelado() => !this.status.Equals(StatusPedidoMercosEnumerator.Cancelado.toInt());
        /// <summary>
        /// True only when status_faturamento is not Faturado and the order is also not cancelled.
        /// </summary>
        public bool isNotFaturadoAndCancelado() => !this.status_faturamento.Equals(StatusFaturamentoMercosEnumerator.Faturado.toInt()) && this.isNotCancelado();
    }
}
