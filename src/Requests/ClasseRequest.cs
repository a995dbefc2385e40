/*
 * Turns a local Classe into a payload for the API's version-1 categorias resource. Under a
 * DataContract-aware serializer only nome and excluido are written, because they are the only
 * members marked DataMember.
 */
using Entity;
using System;
using System.Runtime.Serialization;
using Util.Extensions;

namespace ApiMercos.Requests
{
    [Serializable()]
    [DataContract()]
    public class ClasseRequest : ModelBaseMercos
    {
        public static string classeUri = Api.URL + Api.VERSAO_1 + "categorias";
        public int id { get; set; }
        [DataMember()]
        public string nome { get; set; }
        public int categoria_pai_id { get; set; }
        [DataMember()]
        public bool excluido { get; set; }

        /// <summary>
        /// Instance method that ignores its own object and returns a new one; the name is capped at
        /// 100 through formatMaxLenght.
        /// </summary>
        public ClasseRequest createClasseRequest(Classe classe)
        {
            var ret = new ClasseRequest();
            ret.id = classe.IdMercos;
            ret.nome = classe.Nome.formatMaxLenght(100);
            ret.excluido = classe.Status.isApagado();
            return ret;
        }
    }
}
