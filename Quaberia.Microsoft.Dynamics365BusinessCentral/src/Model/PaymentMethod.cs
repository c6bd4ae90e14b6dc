/*
 * Maps a payment method record to and from JSON by its code, display name and last modified time.
 * It overrides nothing, so it keeps the base friendly identifier.
 */
using System;
using Newtonsoft.Json;
using Quaberia.Core.Extensions;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    public class PaymentMethod : BaseDynamics365Object, IHasModifiedDate, IHasCode {
        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }
        [JsonProperty(PropertyName = "displayName")]
        public string DisplayName { get; set; }
        [JsonProperty(PropertyName = "lastModifiedDateTime")]
        public DateTime? LastModifiedDateTime { get; set; }
    }
}
