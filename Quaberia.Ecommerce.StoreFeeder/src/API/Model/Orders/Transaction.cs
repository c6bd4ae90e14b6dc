using System;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.StoreFeeder.API.Model.Orders
{
    /// <summary>
    /// A payment taken for an order. Unset nullable values are omitted.
    /// </summary>
    public class Transaction
    {
        [JsonProperty("TransactionID")]
        public string ID { get; set; }

        public decimal? Amount { get; set; }
        public bool ShouldSerializeAmount() => Amount.HasValue;

        [JsonProperty("TransactionDate")]
        public DateTime? Date { get; set; }
        public bool ShouldSerializeDate() => Date.HasValue;
    }
}
