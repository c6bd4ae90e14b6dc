/*
 * Models the full create-shipment request and links it to the reply from the carrier. Shipment
 * gathers pickup, product codes, accounts, services, references, customer details, content and
 * notification settings, all mapped to JSON keys by Newtonsoft.Json. Response holds the parsed
 * reply once code assigns it, and it stays out of JSON. InternalId reads the tracking number from
 * that reply, so it is meaningful only after Response is set.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.CreateShipmentRequest
{
    public class Shipment : BaseDhlExpressObject
    {
        /// <summary>
        /// InternalId comes from the reply, not from the request, so it is null while Response is
        /// null and also when the reply carries no tracking number.
        /// </summary>
        public override string InternalId => Response?.ShipmentTrackingNumber;

        /// <summary>
        /// The planned date and time go out as a preformatted string, and nothing here builds or
        /// checks that format.
        /// </summary>
        [JsonProperty("plannedShippingDateAndTime")]
        public string PlannedShippingDateAndTime { get; set; }
        [JsonProperty("pickup")]
        public Pickup Pickup { get; set; }
        [JsonProperty("productCode")]
        public string ProductCode { get; set; }
        [JsonProperty("localProductCode")]
        public string LocalProductCode { get; set; }
        /// <summary>
        /// Nullable request flags such as this one stay null unless set, which is distinct from an
        /// explicit false.
        /// </summary>
        [JsonProperty("getRateEstimates")]
        public bool? GetRateEstimates { get; set; }
        [JsonProperty("accounts")]
        public System.Collections.Generic.List<Account> Accounts { get; set; }
        [JsonProperty("valueAddedServices")]
        public System.Collections.Generic.List<ValueAddedService> ValueAddedServices { get; set; }
        [JsonProperty("outputImageProperties")]
        public OutputImageProperties OutputImageProperties { get; set; }
        [JsonProperty("customerReferences"), XmlArrayItem("CustomerReference")]
        public System.Collections.Generic.List<Reference> CustomerReferences { get; set; }
        [JsonProperty("identifiers")]
        public System.Collections.Generic.List<Identifier> Identifiers { get; set; }
        [JsonProperty("customerDetails")]
        public CustomerDetails CustomerDetails { get; set; }
        [JsonProperty("content")]
        public Content Content { get; set; }
        /// <summary>
        /// DocumentImages reuses the DocumentImage type from the DocumentImageResponse model rather
        /// than defining a request-specific class.
        /// </summary>
        [JsonProperty("documentImages")]
        public System.Collections.Generic.List<SAAS.DhlExpress.Model.DocumentImageResponse.DocumentImage> DocumentImages { get; set; }
        [JsonProperty("onDemandDelivery")]
        public OnDemandDelivery OnDemandDelivery { get; set; }
        [JsonProperty("requestOndemandDeliveryURL")]
        public bool? RequestOndemandDeliveryURL { get; set; }
        /// <summary>
        /// The JSON key is singular, shipmentNotification, while the property name is plural.
        /// </summary>
        [JsonProperty("shipmentNotification")]
        public System.Collections.Generic.List<ShipmentNotification> ShipmentNotifications { get; set; }
        [JsonProperty("prepaidCharges")]
        public System.Collections.Generic.List<PrepaidCharge> PrepaidCharges { get; set; }
        [JsonProperty("getTransliteratedResponse")]
        public bool? GetTransliteratedResponse { get; set; }
        [JsonProperty("estimatedDeliveryDate")]
        public EstimatedDeliveryDate EstimatedDeliveryDate { get; set; }
        [JsonProperty("getAdditionalInformation")]
        public List<GetAdditionalInformation> GetAdditionalInformation { get; set; }
        [JsonProperty("parentShipment")]
        public ParentShipment ParentShipment { get; set; }

        /// <summary>
        /// JsonIgnore keeps Response out of Newtonsoft.Json in both directions, so it is never sent
        /// with the request and never filled from JSON; it has to be assigned in code.
        /// </summary>
        [JsonIgnore]
        public CreateShipmentResponse.CreateShipmentResponse Response { get; set; }

    }
}
