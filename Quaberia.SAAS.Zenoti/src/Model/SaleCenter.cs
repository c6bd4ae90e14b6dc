using System;
using Newtonsoft.Json;

namespace Quaberia.SAAS.Zenoti.Model
{
    /// <summary>
    /// Object model for Sale Center
    /// </summary>
    public class SaleCenter
    {
        /// <summary>
        /// Names the center on a sale.
        /// </summary>
        [JsonProperty("center_name")]
        public string CenterName { get; set; }

        [JsonProperty("center_code")]
        public string CenterCode { get; set; }
    }
}
