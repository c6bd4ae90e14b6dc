using System;
using Newtonsoft.Json;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    /// <summary>
    /// Payment received from a customer; the customer is filled only when the response expands it.
    /// </summary>
    public class CustomerPayment : BaseDynamics365Object, IHasModifiedDate {
        [JsonProperty(PropertyName = "customerId")]
        public Guid? CustomerId { get; set; }
        [JsonProperty(PropertyName = "customerNumber")]
        public string CustomerNumber { get; set; }
        [JsonProperty(PropertyName = "amount")]
        public decimal? Amount { get; set; }
        [JsonProperty(PropertyName = "lastModifiedDateTime")]
        public DateTime? LastModifiedDateTime { get; set; }
        [JsonProperty(PropertyName = "customer")]
        public Customer Customer { get; set; }
    }
}
