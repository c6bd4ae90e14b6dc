/*
 * Describes one service in a product's breakdown, with global and local service codes, type codes
 * and three optional flags. The flags are nullable, so a flag absent from the payload reads as
 * null rather than false.
 */
using Newtonsoft.Json;


namespace Quaberia.SAAS.DhlExpress.Model.ProductResponse
{
    public class ProductsBreakdown
    {
        /// <summary>
        /// Service Name
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("serviceCode")]
        public string ServiceCode { get; set; }

        [JsonProperty("localServiceCode")]
        public string LocalServiceCode { get; set; }

        [JsonProperty("typeCode")]
        public string TypeCode { get; set; }

        [JsonProperty("serviceTypeCode")]
        public string ServiceTypeCode { get; set; }

        [JsonProperty("isCustomerAgreement")]
        public bool? IsCustomerAgreement { get; set; }

        [JsonProperty("isMarketedService")]
        public bool? IsMarketedService { get; set; }

        [JsonProperty("isBillingServiceIndicator")]
        public bool? IsBillingServiceIndicator { get; set; }
    }
}
