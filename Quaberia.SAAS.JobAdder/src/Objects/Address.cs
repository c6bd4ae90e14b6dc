/*
 * Address as exchanged with the JobAdder API in JSON. Street holds the lines of the street part.
 * The postalCode and postcode keys map to two separate properties, so either spelling is read.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.JobAdder.Objects
{
    public class Address
    {
        [JsonProperty("street")]
        public string[] Street { get; set; }

        [JsonProperty("city")]
        public string City { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        [JsonProperty("postalCode")]
        public string PostalCode { get; set; }

        [JsonProperty("country")]
        public string Country { get; set; }

        [JsonProperty("countryCode")]
        public string CountryCode { get; set; }

        [JsonProperty("postcode")]
        public string Postcode { get; set; }
    }
}
