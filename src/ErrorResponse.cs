/*
 * Maps the JSON key "Error Message", which contains a space, onto ErrorMessage.
 */
using Newtonsoft.Json;

namespace ApiMercos
{
    public class ErrorResponse
    {
        [JsonProperty(PropertyName = "Error Message")]
        public string ErrorMessage { get; set; }
    }
}
