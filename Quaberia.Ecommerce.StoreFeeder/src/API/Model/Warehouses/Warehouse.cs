/*
 * Warehouse attached to an order, with its ID, name and type mapped from WarehouseID,
 * WarehouseName and WarehouseType. Its billing and shipping addresses start empty and appear in
 * output only when Address.ShouldSerialize allows. The order-value limits and the flags are left
 * out while unset.
 */
using Newtonsoft.Json;
using Quaberia.Ecommerce.StoreFeeder.API.Model.Orders;

namespace Quaberia.Ecommerce.StoreFeeder.API.Model.Warehouses
{
    public class Warehouse
    {
        [JsonProperty("WarehouseID")]
        public int? ID { get; set; }

        [JsonProperty("WarehouseName")]
        public string Name { get; set; }

        [JsonProperty("WarehouseType")]
        public string Type { get; set; }

        public Address BillingAddress { get; set; } = new Address();
        /// <summary>
        /// The call goes into the address itself, so BillingAddress and ShippingAddress must not be
        /// null when the warehouse is serialized.
        /// </summary>
        public bool ShouldSerializeBillingAddress() => this.BillingAddress.ShouldSerialize();

        public Address ShippingAddress { get; set; } = new Address();
        public bool ShouldSerializeShippingAddress() => this.ShippingAddress.ShouldSerialize();

        public string MetaPackWarehouseCode { get; set; }

        public string SenderName { get; set; }

        /// <summary>
        /// The three limit fields are renamed from the API's MaxOrder names; nothing in this class
        /// compares them against an order.
        /// </summary>
        [JsonProperty("MaxOrderValue")]
        public decimal? MaximumOrderValue { get; set; }
        public bool ShouldSerializeMaximumOrderValue() => MaximumOrderValue.HasValue;

        [JsonProperty("MaxOrderSubtotal")]
        public decimal? MaximumOrderSubtotal { get; set; }
        public bool ShouldSerializeMaximumOrderSubtotal() => MaximumOrderSubtotal.HasValue;

        [JsonProperty("MaxOrderTotal")]
        public decimal? MaximumOrderTotal { get; set; }
        public bool ShouldSerializeMaximumOrderTotal() => MaximumOrderTotal.HasValue;

        /// <summary>
        /// Sent as ApplyTaxToShipping. False is written and null is omitted.
        /// </summary>
        [JsonProperty("ApplyTaxToShipping")]
        public bool? IsShippingTaxable { get; set; }
        public bool ShouldSerializeIsShippingTaxable() => this.IsShippingTaxable.HasValue;

        public bool? IsDefault { get; set; }
        public bool ShouldSerializeIsDefault() => IsDefault.HasValue;
    }
}
