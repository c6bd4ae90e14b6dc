/*
 * Holds the pickup cutoff times, pickup window, transit and extra-day counts, and weekdays
 * returned for a created shipment. Every field is a string, including the day counts, so callers
 * must parse any numbers or times themselves.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.CreateShipmentResponse
{
    public class PickupDetails
    {
        [JsonProperty("localCutoffDateAndTime")]
        public string LocalCutoffDateAndTime { get; set; }
        [JsonProperty("gmtCutoffTime")]
        public string GmtCutoffTime { get; set; }
        [JsonProperty("cutoffTimeOffset")]
        public string CutoffTimeOffset { get; set; }
        [JsonProperty("pickupEarliest")]
        public string PickupEarliest { get; set; }
        [JsonProperty("pickupLatest")]
        public string PickupLatest { get; set; }
        /// <summary>
        /// Day counts arrive as text, and no conversion or check happens here.
        /// </summary>
        [JsonProperty("totalTransitDays")]
        public string TotalTransitDays { get; set; }
        [JsonProperty("pickupAdditionalDays")]
        public string PickupAdditionalDays { get; set; }
        [JsonProperty("deliveryAdditionalDays")]
        public string DeliveryAdditionalDays { get; set; }
        [JsonProperty("pickupDayOfWeek")]
        public string PickupDayOfWeek { get; set; }
        [JsonProperty("deliveryDayOfWeek")]
        public string DeliveryDayOfWeek { get; set; }
    }
}
