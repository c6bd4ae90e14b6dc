/*
 * Pairs a consignment number with its parcel numbers, as listed in DPDShipment's consignmentDetail
 * array.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.DPD.APIClient.Objects.ShipmentObjects
{
    public class ConsignmentDetail
    {
        [JsonProperty("consignmentNumber")]
        public string ConsignmentNumber { get; set; }
        [JsonProperty("parcelNumber")]
        public string[] ParcelNumber { get; set; }
    }
}
