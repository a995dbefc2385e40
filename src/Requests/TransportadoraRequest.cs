/*
 * Turns a local Cli_For acting as carrier into the payload for the version-1 transportadoras
 * resource, with up to two phones and a deleted flag that also covers inactive records.
 */
using ApiMercos.Requests.Entity;
using Entity;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Util.Extensions;

namespace ApiMercos.Requests
{
    [Serializable()]
    [DataContract()]
    public class TransportadoraRequest : ModelBaseMercos
    {
        public static string transportadoraUri = Api.URL + Api.VERSAO_1 + "transportadoras";
        public int id { get; set; }
        [DataMember()]
        public string nome { get; set; }
        [DataMember()]
        public string cidade { get; set; }
        [DataMember()]
        public string estado { get; set; }
        [DataMember()]
        public string informacoes_adicionais { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public List<ClienteTelefoneRequest> telefones { get; set; }
        [DataMember()]
        public bool excluido { get; set; }

        /// <summary>
        /// Unlike ClienteRequest, this applies no formatMaxLenght cap to the name, city, state or
        /// notes; only the phones are capped. UF must not be null, because ToUpper is called on it
        /// directly.
        /// </summary>
        public TransportadoraRequest createTransportadora(Cli_For transportadora)
        {
            var ret = new TransportadoraRequest();
            ret.id = transportadora.IdMercos;
            ret.nome = transportadora.Nome;
            ret.cidade = transportadora.Cidade;
            ret.estado = transportadora.UF.ToUpper();
            ret.informacoes_adicionais = transportadora.Obs;
            ret.excluido = transportadora.Status.isApagado() || transportadora.Inativo;

            // telefones stays null when there are no phones, so EmitDefaultValue=false leaves it
            // out of the output.
            if (transportadora.Fone1.isNotEmpty())
                ret.telefones = new List<ClienteTelefoneRequest>() { new ClienteTelefoneRequest() { numero = transportadora.Fone1.formatMaxLenght(30) } };

            if (transportadora.Fone2.isNotEmpty())
            {
                // The list exists only when Fone1 was set. With only Fone2 present, this creates
                // it, giving a one-element list.
                if (ret.telefones == null)
                    ret.telefones = new List<ClienteTelefoneRequest>();

                ret.telefones.Add(new ClienteTelefoneRequest() { numero = transportadora.Fone2.formatMaxLenght(30) });
            }

            return ret;
        }
    }
}
