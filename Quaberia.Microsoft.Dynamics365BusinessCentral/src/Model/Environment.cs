using Newtonsoft.Json;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    /// <summary>
    /// Business Central environment, selected by name.
    /// </summary>
    public class Environment : BaseDynamics365Object {
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }
    }
}
