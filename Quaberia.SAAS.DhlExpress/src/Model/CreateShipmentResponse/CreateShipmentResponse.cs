using System.Xml.Serialization;
using System.Collections.Generic;
using RestSharp;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.CreateShipmentResponse {
    /// <summary>
    /// Result of creating a shipment. Every field is optional, so any list here may be null rather
    /// than empty when the API leaves it out. ShipmentTrackingNumber is the value that
    /// Invoice.InternalId is taken from when an invoice is linked. The URL fields are plain strings
    /// and are not parsed. Warnings has an XmlArrayItem name that affects XML output only, not
    /// JSON. Documents, ShipmentDetails and ShipmentCharges rely on types declared elsewhere in
    /// this namespace, so their shape depends on those definitions. OnDemandDeliveryURL keeps its
    /// uppercase URL suffix from the JSON name.
    /// </summary>
    public class CreateShipmentResponse {
        /// <summary>
        /// Gets or Sets Url
        /// </summary>
        [JsonProperty("url")]
        public string Url { get; set; }

        /// <summary>
        /// Gets or Sets ShipmentTrackingNumber
        /// </summary>
        [JsonProperty("shipmentTrackingNumber")]
        public string ShipmentTrackingNumber { get; set; }

        /// <summary>
        /// Gets or Sets CancelPickupUrl
        /// </summary>
        [JsonProperty("cancelPickupUrl")]
        public string CancelPickupUrl { get; set; }

        /// <summary>
        /// Gets or Sets TrackingUrl
        /// </summary>
        [JsonProperty("trackingUrl")]
        public string TrackingUrl { get; set; }

        /// <summary>
        /// Gets or Sets DispatchConfirmationNumber
        /// </summary>
        [JsonProperty("dispatchConfirmationNumber")]
        public string DispatchConfirmationNumber { get; set; }

        /// <summary>
        /// Gets or Sets Packages
        /// </summary>
        [JsonProperty("packages")]
        [XmlArrayItem("Package")]
        public List<ResponsePackage> Packages { get; set; }

        /// <summary>
        /// List of CreateShipment Documents
        /// </summary>
        /// <value>List of CreateShipment Documents</value>
        [JsonProperty("documents")]
        public List<Document> Documents { get; set; }

        /// <summary>
        /// On Demand Delivery URL is the URL of the Delivery Confirmation Proof of Delivery image.
        /// </summary>
        /// <value>On Demand Delivery URL is the URL of the Delivery Confirmation Proof of Delivery image.</value>
        [JsonProperty("onDemandDeliveryURL")]
        public string OnDemandDeliveryURL { get; set; }

        /// <summary>
        /// List of CreateShipment details
        /// </summary>
        /// <value>List of CreateShipment details</value>
        [JsonProperty("shipmentDetails")]
        public List<ShipmentDetail> ShipmentDetails { get; set; }

        /// <summary>
        /// List of your DHL Product Specific price informations for your CreateShipment.
        /// </summary>
        /// <value>List of your DHL Product Specific price informations for your CreateShipment.</value>
        [JsonProperty("shipmentCharges")]
        public List<ShipmentCharge> ShipmentCharges { get; set; }

        /// <summary>
        /// Gets or Sets BarcodeInfo
        /// </summary>
        [JsonProperty("barcodeInfo")]
        public BarcodeInfo BarcodeInfo { get; set; }

        /// <summary>
        /// Gets or Sets EstimatedDeliveryDate
        /// </summary>
        [JsonProperty("estimatedDeliveryDate")]
        public EstimatedDeliveryDateDetails EstimatedDeliveryDate { get; set; }

        /// <summary>
        /// Gets or Sets Warnings
        /// </summary>
        [JsonProperty("warnings")]
        [XmlArrayItem("Warning")]
        public List<string> Warnings { get; set; }
    }
}
