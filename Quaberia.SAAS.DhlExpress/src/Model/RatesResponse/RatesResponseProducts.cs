using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.SAAS.DhlExpress.Model.RatesResponse
{
    /// <summary>
    /// One product in a rates response, with its prices, service rules and pickup and delivery
    /// capabilities.
    /// </summary>
    public class RatesResponseProducts
    {
        /// <summary>
        /// Service Name
        /// </summary>
        [JsonProperty("productName")]
        public string ProductName { get; set; }

        /// <summary>
        /// Service Code
        /// </summary>
        [JsonProperty("productCode")]
        public string ProductCode { get; set; }

        /// <summary>
        /// Service Code
        /// </summary>
        [JsonProperty("localProductCode")]
        public string LocalProductCode { get; set; }

        /// <summary>
        /// Country Code
        /// </summary>
        [JsonProperty("localProductCountryCode")]
        public string LocalProductCountryCode { get; set; }

        [JsonProperty("networkTypeCode")]
        public string NetworkTypeCode { get; set; }

        [JsonProperty("isCustomerAgreement")]
        public bool? IsCustomerAgreement { get; set; }

        [JsonProperty("weight")]
        public Weight Weight { get; set; }

        /// <summary>
        /// A list rather than a single value, with one entry per currency type. The XmlArrayItem
        /// names only shape XML output; JSON uses the JsonProperty names.
        /// </summary>
        [JsonProperty("totalPrice")]
        [XmlArrayItem("TotalPrice")]
        public List<RatesResponseTotalPrice> TotalPrices { get; set; }

        [JsonProperty("totalPriceBreakdown")]
        [XmlArrayItem("TotalPriceBreakdown")]
        public List<RatesResponseTotalPriceBreakdown> TotalPriceBreakdowns { get; set; }

        [JsonProperty("detailedPriceBreakdown")]
        [XmlArrayItem("DetailedPriceBreakdown")]
        public List<RatesResponseDetailedPriceBreakdown> DetailedPriceBreakdowns { get; set; }

        /// <summary>
        /// These groups and the dependency rule groups below reuse the Products types, so the rates
        /// and products models stay in step.
        /// </summary>
        [JsonProperty("serviceCodeMutuallyExclusiveGroups")]
        [XmlArrayItem("ServiceCodeMutuallyExclusiveGroup")]
        public List<ProductsServiceCodeMutuallyExclusiveGroups> ServiceCodeMutuallyExclusiveGroups { get; set; }

        [JsonProperty("serviceCodeDependencyRuleGroups")]
        [XmlArrayItem("ServiceCodeDependencyRuleGroup")]
        public List<ProductsServiceCodeDependencyRuleGroups> ServiceCodeDependencyRuleGroups { get; set; }

        /// <summary>
        /// Uses the rates pickup type while DeliveryCapabilities uses its own rates type; the
        /// products response has a parallel pair.
        /// </summary>
        [JsonProperty("pickupCapabilities")]
        public RatesResponsePickupCapabilities PickupCapabilities { get; set; }

        [JsonProperty("deliveryCapabilities")]
        public RatesResponseDeliveryCapabilities DeliveryCapabilities { get; set; }

        /// <summary>
        /// Items array is only sent in the response when the service is priced based on number of pieces.
        /// In such cases, each item object will specify pricing for a specific piece identified by itemIdentifier.
        /// Piece numbering is based on the order in which the pieces are listed in the package section of the request.
        /// Please note that "items" array will only be populated in responses for services priced by weight.
        /// By server design, when a service is priced by piece, if the received piece count is greater than 10,
        /// then the server approximates the price.
        /// However, the total price for the service is accurate,
        /// but individual piece pricing is not provided to the customer due to performance considerations. 
        /// </summary>
        [JsonProperty("items")]
        [XmlArrayItem("Item")]
        public List<RatesResponseItems> Items { get; set; }

        /// <summary>
        /// Product Pricing Date Format: "yyyy-MM-dd"
        /// </summary>
        [JsonProperty("pricingDate")]
        public string PricingDate { get; set; }
    }
}
