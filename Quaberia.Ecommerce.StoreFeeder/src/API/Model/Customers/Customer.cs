/*
 * Customer record exchanged with the API. It renames the API's CustomerID, CustomerGuid,
 * CustomerRef, RegisterDate and PhoneNumber fields to shorter property names.
 */
using Newtonsoft.Json;
using System;

namespace Quaberia.Ecommerce.StoreFeeder.API.Model.Customers
{
    public class Customer
    {
        [JsonProperty("CustomerID")]
        public int? ID { get; set; }

        [JsonProperty("CustomerGuid")]
        public string GUID { get; set; }

        [JsonProperty("CustomerRef")]
        public string Reference { get; set; }

        [JsonProperty("RegisterDate")]
        public DateTime? DateRegistered { get; set; }
        /// <summary>
        /// Leaves RegisterDate out of the serialized output when no date is set.
        /// </summary>
        public bool ShouldSerializeDateRegistered() => DateRegistered.HasValue;

        public string Email { get; set; }

        public string FirstName { get; set; }

        [JsonProperty("PhoneNumber")]
        public string Telephone { get; set; }
    }
}
