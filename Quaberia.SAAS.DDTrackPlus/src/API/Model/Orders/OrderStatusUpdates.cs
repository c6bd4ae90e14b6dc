using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DDTrackPlus.API.Model.Orders
{
    /// <summary>
    /// The body of the status endpoints: the order lines to move to the endpoint's status.
    /// </summary>
    public class OrderStatusUpdates
    {
        [JsonProperty("OrderLineIds")]
        public List<string> OrderLineIDs { get; set; }
    }
}
