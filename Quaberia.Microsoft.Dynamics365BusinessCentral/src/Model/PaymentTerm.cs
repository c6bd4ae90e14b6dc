/*
 * Maps a payment term record to and from JSON, holding its due and discount date calculations,
 * discount percent and credit memo flag alongside code, name and modification time. Both date
 * calculations are kept as plain strings, exactly as they appear in the payload, and are not
 * parsed here.
 */
using System;
using Newtonsoft.Json;
using Quaberia.Core.Extensions;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    public class PaymentTerm : BaseDynamics365Object, IHasModifiedDate, IHasCode {
        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }
        [JsonProperty(PropertyName = "displayName")]
        public string DisplayName { get; set; }
        [JsonProperty(PropertyName = "dueDateCalculation")]
        public string DueDateCalculation { get; set; }
        [JsonProperty(PropertyName = "discountDateCalculation")]
        public string DiscountDateCalculation { get; set; }
        [JsonProperty(PropertyName = "discountPercent")]
        public decimal? DiscountPercent { get; set; }
        [JsonProperty(PropertyName = "calculateDiscountOnCreditMemos")]
        public bool? CalculateDiscountOnCreditMemos { get; set; }
        [JsonProperty(PropertyName = "lastModifiedDateTime")]
        public DateTime? LastModifiedDateTime { get; set; }
    }
}
