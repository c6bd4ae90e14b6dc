/*
 * Models one product entry of a products response, read from JSON through the JsonProperty names.
 * The product code doubles as the inherited internal identifier. Alongside it sit lists of service
 * breakdowns, mutually exclusive service groups and dependency rule groups, plus objects for the
 * pickup and delivery capabilities.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace Quaberia.SAAS.DhlExpress.Model.ProductResponse
{
    public class Product : BaseDhlExpressObject
    {
        /// <summary>
        /// Read-only and derived: it returns ProductCode on each read, so it is null whenever
        /// ProductCode is null and changes as soon as ProductCode is set.
        /// </summary>
        public override string InternalId { get => ProductCode; }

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
        /// The JSON key is singular while the property is plural; only the JsonProperty name has to
        /// match the payload.
        /// </summary>
        [JsonProperty("breakdown")]
        [XmlArrayItem("Breakdown")]
        public List<ProductsBreakdown> Breakdowns { get; set; }

        [JsonProperty("serviceCodeMutuallyExclusiveGroups")]
        [XmlArrayItem("ServiceCodeMutuallyExclusiveGroup")]
        public List<ProductsServiceCodeMutuallyExclusiveGroups> ServiceCodeMutuallyExclusiveGroups { get; set; }

        [JsonProperty("serviceCodeDependencyRuleGroups")]
        [XmlArrayItem("ServiceCodeDependencyRuleGroup")]
        public List<ProductsServiceCodeDependencyRuleGroups> ServiceCodeDependencyRuleGroups { get; set; }

        [JsonProperty("pickupCapabilities")]
        public ProductsPickupCapabilities PickupCapabilities { get; set; }

        [JsonProperty("deliveryCapabilities")]
        public ProductsDeliveryCapabilities DeliveryCapabilities { get; set; }
    }
}
