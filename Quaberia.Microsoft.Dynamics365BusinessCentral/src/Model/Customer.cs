using System;
using Newtonsoft.Json;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    /// <summary>
    /// Customer; the payment method, payment terms and shipment method are sent by id, and their nested objects are filled only when the response expands them.
    /// </summary>
    public class Customer : BaseDynamics365Object, IHasModifiedDate, IHasNumber {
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
        [JsonProperty(PropertyName = "shipmentMethodId")]
        public Guid? ShipmentMethodId { get; set; }
        [JsonProperty(PropertyName = "lastModifiedDateTime")]
        public DateTime? LastModifiedDateTime { get; set; }
        [JsonProperty(PropertyName = "paymentMethod")]
        public PaymentMethod PaymentMethod { get; set; }
        [JsonProperty(PropertyName = "paymentTerm")]
        public PaymentTerm PaymentTerm { get; set; }
        [JsonProperty(PropertyName = "shipmentMethod")]
        public ShipmentMethod ShipmentMethod { get; set; }
        [JsonProperty(PropertyName = "agedAccountsReceivable")]
        public AgedAccountsReceivable AgedAccountsReceivable { get; set; }
        [JsonProperty(PropertyName = "defaultDimensions")]
        public DefaultDimension[] DefaultDimensions { get; set; }
        [JsonProperty(PropertyName = "picture")]
        public Picture Picture { get; set; }
    }
}
