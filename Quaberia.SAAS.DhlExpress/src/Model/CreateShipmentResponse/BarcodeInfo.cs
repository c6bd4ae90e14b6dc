/*
 * Holds the barcode text returned for a created shipment. There is one content string each for the
 * shipment number, origin-destination-service and routing barcodes, plus one entry for each
 * tracking-number barcode.
 */
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.CreateShipmentResponse
{
    public class BarcodeInfo
    {
        [JsonProperty("shipmentIdentificationNumberBarcodeContent")]
        public string ShipmentIdentificationNumberBarcodeContent { get; set; }
        [JsonProperty("originDestinationServiceTypeBarcodeContent")]
        public string OriginDestinationServiceTypeBarcodeContent { get; set; }
        [JsonProperty("routingBarcodeContent")]
        public string RoutingBarcodeContent { get; set; }
        [JsonProperty("trackingNumberBarcodes"), XmlArrayItem("TrackingNumberBarcode")]
        public System.Collections.Generic.List<BarcodeInfoTrackingNumberBarcode> TrackingNumberBarcodes { get; set; }
    }

    public class BarcodeInfoTrackingNumberBarcode
    {
        /// <summary>
        /// ReferenceNumber is a nullable decimal under the same key and type as
        /// ResponsePackage.ReferenceNumber.
        /// </summary>
        [JsonProperty("referenceNumber")]
        public decimal? ReferenceNumber { get; set; }
        [JsonProperty("trackingNumberBarcodeContent")]
        public string TrackingNumberBarcodeContent { get; set; }
    }
}
