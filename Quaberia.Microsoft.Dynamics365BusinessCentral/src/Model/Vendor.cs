using System;
using Newtonsoft.Json;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    /// <summary>
    /// Vendor; the payment method and payment terms are sent by id, and their nested objects are filled only when the response expands them.
    /// </summary>
    public class Vendor : BaseDynamics365Object, IHasModifiedDate, IHasNumber {
        [JsonProperty(PropertyName = "number")]
        public string Number { get; set; }
        [JsonProperty(PropertyName = "displayName")]
        public string DisplayName { get; set; }
        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }
        [JsonProperty(PropertyName = "phoneNumber")]
        public string PhoneNumber { get; set; }
        [JsonProperty(PropertyName = "paymentMethodId")]
        public Guid? PaymentMethodId { get; set; }
        [JsonProperty(PropertyName = "paymentTermsId")]
        public Guid? PaymentTermsId { get; set; }
        [JsonProperty(PropertyName = "lastModifiedDateTime")]
        public DateTime? LastModifiedDateTime { get; set; }
        [JsonProperty(PropertyName = "paymentMethod")]
        public PaymentMethod PaymentMethod { get; set; }
        [JsonProperty(PropertyName = "paymentTerm")]
        public PaymentTerm PaymentTerm { get; set; }
        [JsonProperty(PropertyName = "agedAccountsPayable")]
        public AgedAccountsPayable AgedAccountsPayable { get; set; }
        [JsonProperty(PropertyName = "defaultDimensions")]
        public DefaultDimension[] DefaultDimensions { get; set; }
        [JsonProperty(PropertyName = "picture")]
        public Picture Picture { get; set; }
    }
}
