using Newtonsoft.Json;
using System.Collections.Generic;
using Quaberia.SAAS.ShipStation.Model;

namespace Quaberia.SAAS.ShipStation.Client
{
    /// <summary>
    /// Api order response with paging information
    /// </summary>
    internal class OrderPagedResponse : ApiPagedResponse<Model.Order>
    {
        /// <summary>
        /// Gets or Sets Results
        /// </summary>
        [JsonProperty("orders")]
        public override IList<Order> Results { get; set; } = new List<Order>();

    }
}
