using System.Collections.Generic;
using Newtonsoft.Json;
using Quaberia.Ecommerce.ManoMano.Enums;
using Quaberia.Ecommerce.ManoMano.Interfaces;
using Quaberia.Ecommerce.ManoMano.Objects;

namespace Quaberia.Ecommerce.ManoMano.API.Model
{
    /// <summary>
    /// Accepts or refuses one order.
    /// </summary>
    public class OrderStatusUpdate : BaseManoManoModel, IImportObject
    {
        [JsonProperty("order_reference")]
        public string OrderReference { get; set; }

        [JsonIgnore]
        public OrderStatusUpdateType Type { get; set; }

        [JsonIgnore]
        public string ExternalID { get; set; }

        [JsonIgnore]
        public List<Error> Errors { get; set; } = new List<Error>();

        public string GetInternalID()
        {
            return this.OrderReference;
        }
    }
}
