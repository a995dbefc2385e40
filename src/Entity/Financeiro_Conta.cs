/*
 * Financial title with a value, a due date, a description and a Situacao. isQuitadoOrRenegociado
 * is true for Quitado and Renegociado and false only for Aberto. Aberto is zero, so a new title
 * starts as Aberto.
 */
using System;

namespace Entity
{
    public class Financeiro_Conta
    {
        public int IdMercos { get; set; }
        public decimal Valor_Final { get; set; }
        public DateTime Vencimento { get; set; }
        public string Descricao { get; set; }
        public StatusRegistro Status { get; set; }
        public SituacaoFinanceiro Situacao { get; set; }

        public Financeiro_Conta()
        {
            Descricao = string.Empty;
        }

        public bool isQuitadoOrRenegociado()
        {
            return Situacao == SituacaoFinanceiro.Quitado || Situacao == SituacaoFinanceiro.Renegociado;
        }
    }

    public enum SituacaoFinanceiro
    {
        Aberto,
        Quitado,
        Renegociado
    }
}
