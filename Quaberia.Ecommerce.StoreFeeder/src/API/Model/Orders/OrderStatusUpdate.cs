using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Quaberia.Ecommerce.StoreFeeder.API.Model.Interfaces;
using Quaberia.Ecommerce.StoreFeeder.Model;

namespace Quaberia.Ecommerce.StoreFeeder.API.Model.Orders
{
    /// <summary>
    /// The new status of one order, found by its order number.
    /// </summary>
    public class OrderStatusUpdate : IImportable
    {
        [JsonProperty("OrderNumber")]
        public int? Number { get; set; }

        [JsonProperty("OrderStatus")]
        public string Status { get; set; }

        public List<Error> Errors { get; set; }
        public bool ShouldSerializeErrors() => this.Errors != null && this.Errors.Any();
    }
}
