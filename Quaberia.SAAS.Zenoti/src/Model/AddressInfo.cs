/*
 * Holds a center's street address as read from JSON; Json.NET maps each snake_case key, such as
 * address_1, onto the matching string property.
 */
using System;
using Newtonsoft.Json;

namespace Quaberia.SAAS.Zenoti.Model
{
    /// <summary>
    /// Object model for Address Info
    /// </summary>
    public class AddressInfo
    {
        [JsonProperty("address_1")]
        public string Address1 { get; set; }

        [JsonProperty("address_2")]
        public string Address2 { get; set; }

        [JsonProperty("city")]
        public string City { get; set; }

        [JsonProperty("zip_code")]
        public string ZipCode { get; set; }
    }
}
