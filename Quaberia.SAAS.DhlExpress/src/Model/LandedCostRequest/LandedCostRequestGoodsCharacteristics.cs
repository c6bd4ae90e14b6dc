using System;
using System.Xml.Serialization;
using RestSharp;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.LandedCostRequest {
    /// <summary>
    /// One goods characteristic pair. Both fields are plain strings, so codes and values are sent
    /// exactly as set, with no local check against any list.
    /// </summary>
    public class LandedCostRequestGoodsCharacteristics {
        /// <summary>
        /// DHL classification and appropriate code connected to the goodsCharacteristics . **Note:** use the predefined code list.
        /// </summary>
        [JsonProperty("typeCode")]
        public string TypeCode { get; set; }

        /// <summary>
        /// The value belong to the individual typeCode. **Note:** use the predefined value list.
        /// </summary>
        [JsonProperty("value")]
        public string Value { get; set; }
    }
}
