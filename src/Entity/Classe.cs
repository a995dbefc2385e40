/*
 * Category data with a Mercos id, a status and a Nome set to empty rather than null.
 */
namespace Entity
{
    public class Classe
    {
        public int IdMercos { get; set; }
        public string Nome { get; set; }
        public StatusRegistro Status { get; set; }

        public Classe()
        {
            Nome = string.Empty;
        }
    }
}
