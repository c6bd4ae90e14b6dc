using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DDTrackPlus.API.Model.Orders
{
    /// <summary>
    /// An order placed with the supplier, as the order lists return it.
    /// </summary>
    public class Order
    {
        [JsonProperty("OrderId")]
        public string OrderID { get; set; }

        public string OrderReference { get; set; }

        public DateTime? OrderDate { get; set; }

        public string DeliveryName { get; set; }

        public string DeliveryAddress1 { get; set; }

        public string DeliveryAddress2 { get; set; }

        public string DeliveryTown { get; set; }

        public string DeliveryPostcode { get; set; }

        public string DeliveryCountry { get; set; }

        public List<OrderLine> OrderLines { get; set; }
    }

    /// <summary>
    /// One line of an order; its id is what the status updates name.
    /// </summary>
    public class OrderLine
    {
        [JsonProperty("OrderLineId")]
        public string OrderLineID { get; set; }

        public string Sku { get; set; }

        public string Description { get; set; }

        public int Quantity { get; set; }
    }
}
