/*
 * One priced line inside a total price breakdown. Price, rate and base price are nullable
 * decimals, so an absent figure reads as null rather than 0.
 */
using Newtonsoft.Json;


namespace Quaberia.SAAS.DhlExpress.Model.RatesResponse
{
    public class RatesResponsePriceBreakdown
    {
        [JsonProperty("priceType")]
        public string PriceType { get; set; }

        [JsonProperty("typeCode")]
        public string TypeCode { get; set; }

        [JsonProperty("price")]
        public decimal? Price { get; set; }

        [JsonProperty("rate")]
        public decimal? Rate { get; set; }

        [JsonProperty("basePrice")]
        public decimal? BasePrice { get; set; }
    }
}
