/*
 * Nested contact data for a client request: a contact with a name, a role, a deleted flag, and
 * lists of email and phone entries. Every member uses EmitDefaultValue = false, so null strings,
 * null lists and a false excluido are left out of the output.
 */
using Entity;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ApiMercos.Requests.Entity
{
    [Serializable]
    [DataContract]
    public class ClienteContatoRequest
    {
        [DataMember(EmitDefaultValue = false)]
        public string nome { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string cargo { get; set; }
        /// <summary>
        /// Only true is written, because false equals the default and is omitted.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool excluido { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public List<ClienteEmailRequest> emails { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public List<ClienteTelefoneRequest> telefones { get; set; }
    }

    [Serializable]
    [DataContract]
    public class ClienteEmailRequest
    {
        [DataMember(EmitDefaultValue = false)]
        public string email { get; set; }
    }

    [Serializable]
    [DataContract]
    public class ClienteTelefoneRequest
    {
        [DataMember(EmitDefaultValue = false)]
        public string numero { get; set; }
    }
}
