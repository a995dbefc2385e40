/*
 * Carries the outcome of a connection check, starting as invalid, plus a constant holding the
 * provider's status page address.
 */
using System;

namespace ApiMercos.Responses
{
    [Serializable]
    public class ConnectionProviderResponse : BaseResponse
    {
        public const string URL_STATUS = "https://status.mercos.com/";

        public bool IsConnectionValid { get; set; }

        public ConnectionProviderResponse()
        {
            this.IsConnectionValid = false;
        }
    }
}
