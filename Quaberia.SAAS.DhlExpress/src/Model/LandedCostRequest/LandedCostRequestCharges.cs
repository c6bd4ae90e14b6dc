using Newtonsoft.Json;


namespace Quaberia.SAAS.DhlExpress.Model.LandedCostRequest
{
    /// <summary>
    /// A charge added to the shipment value.
    /// </summary>
    public class LandedCostRequestCharges
    {
        /// <summary>
        /// "freight": Freight charges included in total shipment value for calculation
        /// "additional": Additional charges included in total shipment value for calculation
        /// "insurance": not in use
        /// </summary>
        [JsonProperty("typeCode")]
        public LandedCostRequestChargeTypeCodeEnum TypeCode { get; set; }

        [JsonProperty("amount")]
        public decimal? Amount { get; set; }

        [JsonProperty("currencyCode")]
        public string CurrencyCode { get; set; }

        /// <summary>
        /// Starts at 1, so default(LandedCostRequestChargeTypeCodeEnum) names no member.
        /// </summary>
        public enum LandedCostRequestChargeTypeCodeEnum
        {
            freight = 1,
            additional = 2,
            /// <summary>
            /// An insurance entry is accepted here but not used in the calculation.
            /// </summary>
            insurance = 3,
        }
    }
}
