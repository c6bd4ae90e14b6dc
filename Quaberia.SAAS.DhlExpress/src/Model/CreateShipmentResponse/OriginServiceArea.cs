/*
 * Holds the origin facility, service area and outbound sort codes returned for a created shipment,
 * mirroring DestinationServiceArea but with an outbound sort code.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.CreateShipmentResponse
{
    public class OriginServiceArea
    {
        [JsonProperty("facilityCode")]
        public string FacilityCode { get; set; }
        [JsonProperty("serviceAreaCode")]
        public string ServiceAreaCode { get; set; }
        [JsonProperty("outboundSortCode")]
        public string OutboundSortCode { get; set; }


    }
}
