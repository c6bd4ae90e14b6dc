/*
 * Client record as returned by the API: name, postal address fields, contact channels, notes,
 * account reference and creation time, each bound to its JSON key. Export tasks can substitute a
 * full Client for the partial one embedded in a quotation.
 */
using Newtonsoft.Json;
using System;

namespace Quaberia.SAAS.Quikflw.Objects
{
    public class Client : QuikflwRecord
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("address1")]
        public string Address1 { get; set; }

        [JsonProperty("address2")]
        public string Address2 { get; set; }

        [JsonProperty("address3")]
        public string Address3 { get; set; }

        [JsonProperty("town")]
        public string Town { get; set; }

        [JsonProperty("county")]
        public string County { get; set; }

        [JsonProperty("postcode")]
        public string Postcode { get; set; }

        [JsonProperty("country")]
        public string Country { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("telephone")]
        public string Telephone { get; set; }

        [JsonProperty("mobile")]
        public string Mobile { get; set; }

        [JsonProperty("website")]
        public string Website { get; set; }

        [JsonProperty("notes")]
        public string Notes { get; set; }

        [JsonProperty("account_reference")]
        public string AccountReference { get; set; }

        /// <summary>
        /// Created is a non-nullable DateTime, so if the created key is absent the property keeps
        /// default(DateTime), DateTime.MinValue.
        /// </summary>
        [JsonProperty("created")]
        public DateTime Created { get; set; }


    }
}
