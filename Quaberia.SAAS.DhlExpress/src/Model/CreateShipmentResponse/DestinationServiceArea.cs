/*
 * Holds the destination facility, service area and inbound sort codes returned for a created
 * shipment, all as plain strings mapped by Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.CreateShipmentResponse
{
    public class DestinationServiceArea
    {
        [JsonProperty("facilityCode")]
        public string FacilityCode { get; set; }
        [JsonProperty("serviceAreaCode")]
        public string ServiceAreaCode { get; set; }
        [JsonProperty("inboundSortCode")]
        public string InboundSortCode { get; set; }
    }
}
