/*
 * Holds one postal and contact address of an order, mapped to and from snake_case JSON keys by
 * Newtonsoft.Json attributes. Its two nullable members each have a ShouldSerialize method, so
 * Json.NET writes them only when they hold a value, while the string members have no such check.
 * Order uses one instance for billing and one for delivery, and decides from these fields whether
 * to write each address at all.
 */
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.Bluepark.API.Model.Orders
{
    public class Address
    {
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("title_id")]
        public long? TitleID { get; set; }
        /// <summary>
        /// Json.NET finds this method by naming convention; while TitleID is null the title_id key
        /// is left out rather than written as null.
        /// </summary>
        public bool ShouldSerializeTitleID() => TitleID.HasValue;

        [JsonProperty("first_name")]
        public string FirstName { get; set; }

        [JsonProperty("last_name")]
        public string LastName { get; set; }

        [JsonProperty("company_name")]
        public string Company { get; set; }

        [JsonProperty("address_line_1")]
        public string AddressLine1 { get; set; }

        [JsonProperty("address_line_2")]
        public string AddressLine2 { get; set; }

        [JsonProperty("town_city")]
        public string City { get; set; }

        [JsonProperty("county")]
        public string County { get; set; }

        [JsonProperty("postcode")]
        public string Postcode { get; set; }

        [JsonProperty("Country")]
        public string Country { get; set; }

        [JsonProperty("country_code")]
        public string CountryCode { get; set; }

        [JsonProperty("telephone_number")]
        public string Telephone { get; set; }

        [JsonProperty("vat_number")]
        public string VATNumber { get; set; }

        [JsonProperty("eori_number")]
        public string EORINumber { get; set; }

        [JsonProperty("facebook_id")]
        public string FacebookID { get; set; }

        [JsonProperty("reference")]
        public string Reference { get; set; }

        [JsonProperty("billing_match")]
        public bool? IsBillingMAtch { get; set; }
        /// <summary>
        /// Same rule as TitleID: the flag is written when it is true or false and left out only
        /// while it is null.
        /// </summary>
        public bool ShouldSerializeIsBillingMAtch() => IsBillingMAtch.HasValue;
    }
}
