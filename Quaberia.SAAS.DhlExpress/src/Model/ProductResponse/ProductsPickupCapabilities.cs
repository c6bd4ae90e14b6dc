using Newtonsoft.Json;


namespace Quaberia.SAAS.DhlExpress.Model.ProductResponse
{
    /// <summary>
    /// Pickup cutoffs and windows for one product.
    /// </summary>
    public class ProductsPickupCapabilities
    {
        [JsonProperty("nextBusinessDay")]
        public bool? NextBusinessDay { get; set; }

        /// <summary>
        /// In Local Time
        /// Format: "yyyy-MM-dd'T'HH:mm:ss" as per ISO 8601 format. For example 2019-10-07T21:00:00
        /// </summary>
        [JsonProperty("localCutoffDateAndTime")]
        public string LocalCutoffDateAndTime { get; set; }

        /// <summary>
        /// Unix epoch time
        /// </summary>
        [JsonProperty("GMTCutoffTime")]
        public string GMTCutoffTime { get; set; }

        /// <summary>
        /// PickupEarliest and PickupLatest are kept as raw strings; no time parsing is done here.
        /// </summary>
        [JsonProperty("pickupEarliest")]
        public string PickupEarliest { get; set; }

        [JsonProperty("pickupLatest")]
        public string PickupLatest { get; set; }

        [JsonProperty("originServiceAreaCode")]
        public string OriginServiceAreaCode { get; set; }

        /// <summary>
        /// Applies to Electronic Documents Only
        /// </summary>
        [JsonProperty("originFacilityAreaCode")]
        public string OriginFacilityAreaCode { get; set; }

        /// <summary>
        /// Minimum number of additional days to estimated pickup date.
        /// Value will be set to 0 in case of same day booking.
        /// Possible Value: Positive integer
        /// </summary>
        [JsonProperty("pickupAdditionalDays")]
        public decimal? PickupAdditionalDays { get; set; }

        /// <summary>
        /// Decimal and nullable, so a missing value stays null instead of 0.
        /// </summary>
        [JsonProperty("pickupDayOfWeek")]
        public decimal? PickupDayOfWeek { get; set; }
    }
}
