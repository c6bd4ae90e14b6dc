/*
 * A typed monetary amount, declared or insured, together with its currency.
 */
using Newtonsoft.Json;


namespace Quaberia.SAAS.DhlExpress.Model.RateRequest
{
    public class RateRequestMonetaryAmount
    {
        /// <summary>
        /// Not nullable, and the enum starts at 1, so an unset TypeCode holds 0, which names no
        /// member.
        /// </summary>
        [JsonProperty("typeCode")]
        public MonetaryAmountTypeCodeEnum TypeCode { get; set; }

        [JsonProperty("value")]
        public decimal? Value { get; set; }

        [JsonProperty("currency")]
        public string Currency { get; set; }

        public enum MonetaryAmountTypeCodeEnum
        {
            declaredValue = 1,
            insuredValue = 2,
        }
    }
}
