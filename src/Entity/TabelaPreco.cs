/*
 * Price table with a Nome that starts empty, a status and an Inativo flag.
 */
namespace Entity
{
    public class TabelaPreco
    {
        public int IdMercos { get; set; }
        public string Nome { get; set; }
        public StatusRegistro Status { get; set; }
        public bool Inativo { get; set; }

        public TabelaPreco()
        {
            Nome = string.Empty;
        }
    }
}
