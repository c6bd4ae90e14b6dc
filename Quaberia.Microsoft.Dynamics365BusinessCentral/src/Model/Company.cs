using Newtonsoft.Json;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    /// <summary>
    /// Company of an environment; the connection editor lists companies by name.
    /// </summary>
    public class Company : BaseDynamics365Object {
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        public override string ToString() {
            return Name;
        }
    }
}
