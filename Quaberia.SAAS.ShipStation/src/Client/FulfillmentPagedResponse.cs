using Newtonsoft.Json;
using System.Collections.Generic;
using Quaberia.SAAS.ShipStation.Model;

namespace Quaberia.SAAS.ShipStation.Client
{
    /// <summary>
    /// Api fulfillment response with paging information
    /// </summary>
    internal class FulfillmentPagedResponse : ApiPagedResponse<Model.Fulfillment>
    {
        /// <summary>
        /// Gets or Sets Results
        /// </summary>
        [JsonProperty("fulfillments")]
        public override IList<Fulfillment> Results { get; set; } = new List<Fulfillment>();

    }
}
