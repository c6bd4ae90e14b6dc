using Newtonsoft.Json;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    /// <summary>
    /// Trial balance figures of an account.
    /// </summary>
    public class TrialBalance : BaseDynamics365Object {
        [JsonProperty(PropertyName = "balance")]
        public decimal? Balance { get; set; }
    }
}
