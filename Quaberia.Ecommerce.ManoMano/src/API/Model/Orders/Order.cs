using System;
using Newtonsoft.Json;
using Quaberia.Ecommerce.ManoMano.Interfaces;

namespace Quaberia.Ecommerce.ManoMano.API.Model.Orders
{
    /// <summary>
    /// One order as the orders resource lists it.
    /// </summary>
    public class Order : BaseManoManoModel, IExportDateFilterableObject
    {
        [JsonProperty("order_reference")]
        public string OrderReference { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("carrier")]
        public string Carrier { get; set; }

        [JsonProperty("total_price")]
        public double? TotalPrice { get; set; }

        [JsonProperty("created_at")]
        public DateTime CreatedAt { get; set; }

        [JsonProperty("status_updated_at")]
        public DateTime StatusUpdatedAt { get; set; }

        public DateTime GetCreatedAt()
        {
            return this.CreatedAt;
        }

        public DateTime GetModifiedAt()
        {
            return this.StatusUpdatedAt;
        }
    }
}
