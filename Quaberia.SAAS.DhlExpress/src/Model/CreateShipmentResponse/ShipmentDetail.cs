/*
 * Describes one shipment in the create-shipment response: handling codes, volumetric weight,
 * billing and routing codes, customer and service-area details, product name, value-added services
 * and pickup timing. It composes ResponseCustomerDetails, OriginServiceArea,
 * DestinationServiceArea and PickupDetails, and it adds ResponseValueAddedService for the services
 * list. Its list properties carry XmlArrayItem, so XmlSerializer names each list element singly.
 */
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.CreateShipmentResponse
{
    public class ShipmentDetail
    {
        /// <summary>
        /// Feature codes are plain strings, and XmlArrayItem names each one
        /// ServiceHandlingFeatureCode in XML output.
        /// </summary>
        [JsonProperty("serviceHandlingFeatureCodes"), XmlArrayItem("ServiceHandlingFeatureCode")]
        public System.Collections.Generic.List<string> ServiceHandlingFeatureCodes { get; set; }
        [JsonProperty("volumetricWeight")]
        public decimal? VolumetricWeight { get; set; }
        [JsonProperty("billingCode")]
        public string BillingCode { get; set; }
        [JsonProperty("serviceContentCode")]
        public string ServiceContentCode { get; set; }
        [JsonProperty("customerDetails")]
        public ResponseCustomerDetails CustomerDetails { get; set; }
        [JsonProperty("originServiceArea")]
        public OriginServiceArea OriginServiceArea { get; set; }
        [JsonProperty("destinationServiceArea")]
        public DestinationServiceArea DestinationServiceArea { get; set; }
        [JsonProperty("dhlRoutingCode")]
        public string DhlRoutingCode { get; set; }
        [JsonProperty("dhlRoutingDataId")]
        public string DhlRoutingDataId { get; set; }
        [JsonProperty("deliveryDateCode")]
        public string DeliveryDateCode { get; set; }
        [JsonProperty("deliveryTimeCode")]
        public string DeliveryTimeCode { get; set; }
        [JsonProperty("productShortName")]
        public string ProductShortName { get; set; }
        [JsonProperty("valueAddedServices"), XmlArrayItem("ValueAddedService")]
        public System.Collections.Generic.List<ResponseValueAddedService> ValueAddedServices { get; set; }
        [JsonProperty("pickupDetails")]
        public PickupDetails PickupDetails { get; set; }
    }
    /// <summary>
    /// Each entry pairs a service code with its description text, both as strings.
    /// </summary>
    public class ResponseValueAddedService
    {
        [JsonProperty("serviceCode")]
        public string ServiceCode { get; set; }
        [JsonProperty("description")]
        public string Description { get; set; }
    }
}
