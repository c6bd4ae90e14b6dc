using Newtonsoft.Json;
using System.Collections.Generic;
using Quaberia.SAAS.ShipStation.Model;

namespace Quaberia.SAAS.ShipStation.Client
{
    /// <summary>
    /// Api shipment response with paging information
    /// </summary>
    internal class ShipmentPagedResponse : ApiPagedResponse<Model.Shipment>
    {
        /// <summary>
        /// Gets or Sets Results
        /// </summary>
        [JsonProperty("shipments")]
        public override IList<Shipment> Results { get; set; } = new List<Shipment>();
    }
}
