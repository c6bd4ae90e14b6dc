/*
 * A free-text special instruction for a pickup, paired with a string type code.
 */
using Newtonsoft.Json;


namespace Quaberia.SAAS.DhlExpress.Model.PickupRequest
{
    public class PickupRequestSpecialInstructions
    {
        [JsonProperty("value")]
        public string Value { get; set; }

        [JsonProperty("typeCode")]
        public string TypeCode { get; set; }
    }
}
