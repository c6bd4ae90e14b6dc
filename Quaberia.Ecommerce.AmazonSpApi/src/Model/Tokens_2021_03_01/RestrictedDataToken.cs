using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.AmazonSpApi.Model.Tokens_2021_03_01
{
    /// <summary>
    /// An operation and path that needs a restricted data token, with the restricted data elements
    /// wanted from it.
    /// </summary>
    public class RestrictedResource
    {
        public enum MethodEnum
        {
            GET,
            PUT,
            POST,
            DELETE
        }

        [JsonProperty("method")]
        public MethodEnum Method { get; set; }

        [JsonProperty("path")]
        public string Path { get; set; }

        [JsonProperty("dataElements")]
        public List<string> DataElements { get; set; }
    }

    public class CreateRestrictedDataTokenRequest
    {
        [JsonProperty("restrictedResources")]
        public List<RestrictedResource> RestrictedResources { get; set; }
    }

    public class CreateRestrictedDataTokenResponse
    {
        [JsonProperty("restrictedDataToken")]
        public string RestrictedDataToken { get; set; }

        /// <summary>
        /// Seconds the token is valid for.
        /// </summary>
        [JsonProperty("expiresIn")]
        public int? ExpiresIn { get; set; }
    }
}
