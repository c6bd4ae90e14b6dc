/*
 * Describes one package in the create-shipment response: its reference number, tracking number and
 * link, volumetric weight, and documents. Documents is null when the reply has no documents key.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.CreateShipmentResponse
{
    public class ResponsePackage
    {
        [JsonProperty("referenceNumber")]
        public decimal? ReferenceNumber { get; set; }
        [JsonProperty("trackingNumber")]
        public string TrackingNumber { get; set; }
        [JsonProperty("trackingUrl")]
        public string TrackingUrl { get; set; }
        [JsonProperty("volumetricWeight")]
        public decimal? VolumetricWeight { get; set; }
        [JsonProperty("documents")]
        public System.Collections.Generic.List<Document> Documents { get; set; }
    }
}
