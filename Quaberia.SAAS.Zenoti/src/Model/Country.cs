/*
 * Country details nested in a Center. Id and PhoneCode are nullable integers, so an absent JSON
 * value stays null rather than becoming zero.
 */
using System;
using Newtonsoft.Json;

namespace Quaberia.SAAS.Zenoti.Model
{
    /// <summary>
    /// Object model for Country
    /// </summary>
    public class Country
    {
        [JsonProperty("id")]
        public int? Id { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("phone_code")]
        public int? PhoneCode { get; set; }

        [JsonProperty("nationality")]
        public string Nationality { get; set; }
    }
}
