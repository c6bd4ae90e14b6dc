using System;
using Newtonsoft.Json;

namespace Quaberia.SAAS.ShipStation.Model
{
    /// <summary>
    /// Id is overridden so that the shared Record key reads from "tagId".
    /// </summary>
    [Serializable]
    public class Tag : Record
    {
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [JsonProperty("tagId")]
        public override int? Id { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or Sets Color
        /// </summary>
        [JsonProperty("color")]
        public string Color { get; set; }
    }
}
