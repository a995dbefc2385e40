/*
 * Data contract for a Mercos user, with the users endpoint and the name of its changed-after query
 * filter. It uses public fields rather than properties, and all of them are written, including id
 * and ultima_alteracao.
 */
using System;
using System.Runtime.Serialization;

namespace ApiMercos.Requests
{
    [Serializable]
    [DataContract]
    public class UsuarioRequest: ModelBaseMercos
    {
        [DataMember]
        public int id;
        [DataMember]
        public string nome;
        [DataMember]
        public string email;
        [DataMember]
        public string telefone;
        [DataMember]
        public bool administrador;
        [DataMember]
        public bool excluido;
        [DataMember]
        public DateTime ultima_alteracao;

        public static string usuarioUri = Api.URL + Api.VERSAO_1 + "usuarios";
        /// <summary>
        /// Same filter name as ProdutoRequest.produtoParameterUri.
        /// </summary>
        public static string usuarioParameterUri = "alterado_apos";
    }
}
