/*
 * Describes one consignment of a DPDShipment in DPD's JSON field names, with its collection and
 * delivery details nested as objects.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.DPD.APIClient.Objects.ShipmentObjects
{
    public class Consignment
    {
        [JsonProperty("consignmentNumber")]
        public string Number { get; set; }
        [JsonProperty("consigmentRef")]
        public string Reference { get; set; }
        /// <summary>
        /// Unset nullable numbers here and below are sent as JSON null, because DPDSerializer
        /// includes null values.
        /// </summary>
        [JsonProperty("customsValue")]
        public int? CustomsValue { get; set; }
        [JsonProperty("deliveryInstructions")]
        public string DeliveryInstructions { get; set; }
        /// <summary>
        /// A plain bool, so it is always sent, as false when never set.
        /// </summary>
        [JsonProperty("liability")]
        public bool Liability { get; set; }
        [JsonProperty("liabilityValue")]
        public int? LiabilityValue { get; set; }
        [JsonProperty("networkCode")]
        public string NetworkCode { get; set; }
        [JsonProperty("numberOfParcels")]
        public int? NumberOfParcels { get; set; }
        [JsonProperty("parcelDescription")]
        public string ParcelDescription { get; set; }
        [JsonProperty("shippingRef1")]
        public string Reference1 { get; set; }
        [JsonProperty("shippingRef2")]
        public string Reference2 { get; set; }
        [JsonProperty("shippingRef3")]
        public string Reference3 { get; set; }
        [JsonProperty("totalWeight")]
        public int? TotalWeight { get; set; }
        /// <summary>
        /// Collection and Delivery start as empty objects, so their nested fields can be filled
        /// without null checks.
        /// </summary>
        [JsonProperty("collectionDetails")]
        public CollectionDetails Collection { get; set; } = new CollectionDetails();
        [JsonProperty("deliveryDetails")]
        public DeliveryDetails Delivery { get; set; } = new DeliveryDetails();
    }
}
