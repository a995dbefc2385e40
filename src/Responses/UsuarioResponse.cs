/*
 * An API user as public fields: contact data, admin and deletion flags, and last-change timestamp.
 */
using System;

namespace ApiMercos.Responses
{
    public class UsuarioResponse : BaseResponse
    {
        public int id;
        public string nome;
        public string email;
        public string telefone;
        public bool administrador;
        public bool excluido;
        public DateTime ultima_alteracao;
    }
}
