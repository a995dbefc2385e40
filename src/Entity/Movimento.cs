/*
 * Order data. getSerieAndNumeroNotaOrSequencia gives Serie, a dash and NumeroNota when NumeroNota
 * is above zero, so Serie "1" with 55 gives "1-55" and an empty Serie gives "-55". Otherwise it
 * gives Sequencia, such as "12".
 */
using System;

namespace Entity
{
    public class Movimento
    {
        public int IdMercos { get; set; }
        public DateTime EfetivadoFinanceiroData { get; set; }
        public int Sequencia { get; set; }
        public string Serie { get; set; }
        public int NumeroNota { get; set; }

        public Movimento()
        {
            Serie = string.Empty;
        }

        public string getSerieAndNumeroNotaOrSequencia()
        {
            return NumeroNota > 0 ? Serie + "-" + NumeroNota : Sequencia.ToString();
        }
    }
}
