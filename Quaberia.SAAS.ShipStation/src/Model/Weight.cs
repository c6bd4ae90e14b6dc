using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace Quaberia.SAAS.ShipStation.Model
{
    /// <summary>
    /// StringEnumConverter writes Units as the enum member's name, not as its number.
    /// </summary>
    [Serializable]
    public class Weight
    {
        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [JsonProperty("value")]
        public decimal? Value { get; set; }

        /// <summary>
        /// Gets or Sets Units
        /// </summary>
        [JsonProperty("units")]
        [JsonConverter(typeof(StringEnumConverter))]
        public WeightUnitEnum? Units {get; set; }

        /// <summary>
        /// Has no JsonProperty, so Json.NET maps it by its own name. Serialize omits it when null.
        /// </summary>
        public decimal? WeightUnits { get; set; }
    }
}
