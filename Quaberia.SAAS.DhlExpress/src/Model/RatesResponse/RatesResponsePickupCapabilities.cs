using Newtonsoft.Json;


namespace Quaberia.SAAS.DhlExpress.Model.RatesResponse
{
    /// <summary>
    /// Pickup details for one product in a rates response; it mirrors ProductsPickupCapabilities
    /// but is kept as a separate type in the rates namespace.
    /// </summary>
    public class RatesResponsePickupCapabilities
    {
        [JsonProperty("nextBusinessDay")]
        public bool? NextBusinessDay { get; set; }

        [JsonProperty("localCutoffDateAndTime")]
        public string LocalCutoffDateAndTime { get; set; }

        /// <summary>
        /// The JSON name is upper-case GMT, unlike the camelCase keys around it, so the attribute
        /// must keep that exact casing.
        /// </summary>
        [JsonProperty("GMTCutoffTime")]
        public string GMTCutoffTime { get; set; }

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
        /// Nullable, so a missing value stays null instead of becoming 0.
        /// </summary>
        [JsonProperty("pickupDayOfWeek")]
        public decimal? PickupDayOfWeek { get; set; }
    }
}
