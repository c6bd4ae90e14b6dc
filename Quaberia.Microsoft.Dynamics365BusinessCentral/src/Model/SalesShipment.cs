using System;
using Newtonsoft.Json;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    /// <summary>
    /// Posted sales shipment with its lines; the customer is filled only when the response expands it.
    /// </summary>
    public class SalesShipment : BaseDynamics365Object, IHasModifiedDate, IHasNumber {
        [JsonProperty(PropertyName = "number")]
        public string Number { get; set; }
        [JsonProperty(PropertyName = "customerNumber")]
        public string CustomerNumber { get; set; }
        [JsonProperty(PropertyName = "lastModifiedDateTime")]
        public DateTime? LastModifiedDateTime { get; set; }
        [JsonProperty(PropertyName = "customer")]
        public Customer Customer { get; set; }
        [JsonProperty(PropertyName = "salesShipmentLines")]
        public SalesShipmentLine[] SalesShipmentLines { get; set; }
    }
}
