using ApiMercos.Requests;
using ApiMercos.Responses;
using Entity;
using Newtonsoft.Json;
using System.Net.Http;
using System.Text;
using Util.Extensions;

namespace ApiMercos.Providers
{
    public class ClasseProvider : Api
    {
        public ClasseProvider()
        {
        }

        /// <summary>
        /// Faz o POST das Classes para a API da Mercos
        /// </summary>
        /// <returns>ClasseResponse: id de Classe originado da Mercos</returns>
        public ClasseResponse insertClasse(ClasseRequest classe)
        {
            StringBuilder uriPost = new StringBuilder(ClasseRequest.classeUri);

            ClasseResponse classeResponse = requestPost<ClasseResponse, ClasseRequest>(HttpMethod.Post, uriPost, classe);
            classeResponse.validResponse("Classe: " + classe.nome);
            return classeResponse;
        }

        /// <summary>
        /// Faz o PUT das Classes para a API da Mercos
        /// </summary>
        /// <returns>ClasseResponse: id de Classe originado da Mercos</returns>
        public ClasseResponse putClasse(ClasseRequest classe)
        {
            StringBuilder uriPut = new StringBuilder(ClasseRequest.classeUri);
            addUriPostPut(uriPut, classe.id.ToString());

            ClasseResponse classeResponse = requestPut<ClasseResponse, ClasseRequest>(HttpMethod.Put, uriPut, classe);
            classeResponse.validResponse("Classe: " + classe.nome);
            return classeResponse;
        }
    }
}
