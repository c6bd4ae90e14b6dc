/*
 * Describes a tax code with separate sales and purchase flags and rates; TaxCodeLookupHelper
 * matches these records by Name.
 */
using Newtonsoft.Json;
using Quaberia.SAAS.Quikflw;

namespace Quaberia.SAAS.Quikflw.Objects
{
    public class TaxCode : QuikflwRecord
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Value is a separate string from Name and is not the lookup key.
        /// </summary>
        [JsonProperty("value")]
        public string Value { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("is_sales")]
        public bool IsSales { get; set; }

        [JsonProperty("sales_rate")]
        public double SalesRate { get; set; }

        [JsonProperty("is_purchases")]
        public bool IsPurchases { get; set; }

        [JsonProperty("purchases_rate")]
        public double PurchasesRate { get; set; }

    }
}
