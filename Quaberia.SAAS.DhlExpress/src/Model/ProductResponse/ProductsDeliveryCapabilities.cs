using Newtonsoft.Json;


namespace Quaberia.SAAS.DhlExpress.Model.ProductResponse
{
    /// <summary>
    /// Delivery estimate for one product.
    /// </summary>
    public class ProductsDeliveryCapabilities
    {
        /// <summary>
        /// Service description
        /// </summary>
        [JsonProperty("deliveryTypeCode")]
        public string DeliveryTypeCode { get; set; }

        /// <summary>
        /// In Local Time
        /// Format: "yyyy-MM-dd'T'HH:mm:ss" as per ISO 8601 format. For example 2019-10-16T17:26:18
        /// </summary>
        [JsonProperty("estimatedDeliveryDateAndTime")]
        public string EstimatedDeliveryDateAndTime { get; set; }

        [JsonProperty("destinationServiceAreaCode")]
        public string DestinationServiceAreaCode { get; set; }

        /// <summary>
        /// Applies to Electronic Documents Only
        /// </summary>
        [JsonProperty("destinationFacilityAreaCode")]
        public string DestinationFacilityAreaCode { get; set; }

        /// <summary>
        /// Number of additional days after delivery date.
        /// In case of same day delivery, time definite based on delivery timeframe will be added.
        /// Possible Values: Positive integer
        /// </summary>
        [JsonProperty("deliveryAdditionalDays")]
        public decimal? DeliveryAdditionalDays { get; set; }

        /// <summary>
        /// Decimal rather than int, so a fractional value from the response still parses.
        /// </summary>
        [JsonProperty("deliveryDayOfWeek")]
        public decimal? DeliveryDayOfWeek { get; set; }

        /// <summary>
        /// Null when the response does not include it; callers should not treat a missing value as
        /// zero days in transit.
        /// </summary>
        [JsonProperty("totalTransitDays")]
        public decimal? TotalTransitDays { get; set; }
    }
}
