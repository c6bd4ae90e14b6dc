using System;
using Newtonsoft.Json;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    /// <summary>
    /// Payment made to a vendor; the vendor is filled only when the response expands it.
    /// </summary>
    public class VendorPayment : BaseDynamics365Object, IHasModifiedDate {
        [JsonProperty(PropertyName = "vendorId")]
        public Guid? VendorId { get; set; }
        [JsonProperty(PropertyName = "vendorNumber")]
        public string VendorNumber { get; set; }
        [JsonProperty(PropertyName = "amount")]
        public decimal? Amount { get; set; }
        [JsonProperty(PropertyName = "lastModifiedDateTime")]
        public DateTime? LastModifiedDateTime { get; set; }
        [JsonProperty(PropertyName = "vendor")]
        public Vendor Vendor { get; set; }
    }
}
