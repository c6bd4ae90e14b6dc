/*
 * Maps a contact person from the service's JSON, with each key set by its JsonProperty name. Id,
 * ExternalId and Errors come from QuikflwRecord, and the rest are plain strings.
 */
using Quaberia.SAAS.Quikflw;
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace Quaberia.SAAS.Quikflw.Objects
{
    public class Contact : QuikflwRecord
    {
        /// <summary>
        /// Links the contact's client only as a reference made of an id and a value, not as a full
        /// client record.
        /// </summary>
        [JsonProperty("client")]
        public QuikflwReference Client { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("first_name")]
        public string FirstName { get; set; }

        [JsonProperty("last_name")]
        public string LastName { get; set; }

        [JsonProperty("position")]
        public string Position { get; set; }

        [JsonProperty("telephone")]
        public string Telephone { get; set; }

        [JsonProperty("mobile")]
        public string Mobile { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        /// <summary>
        /// The address lines, town, county, postcode and country are kept as plain strings with no
        /// checks here, so null or empty values pass through unchanged.
        /// </summary>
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

    }
}
