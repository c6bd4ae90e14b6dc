/*
 * Monetary totals of an order, held as nullable decimals. Each field is serialized only when it
 * has a value, and the shipping amounts use the API names ShippingNet and ShippingTax. Nothing
 * here derives Total from the other fields; every amount is carried as received or as set.
 */
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.StoreFeeder.API.Model.Orders
{
    public class OrderTotals
    {
        public decimal? Subtotal { get; set; }
        public bool ShouldSerializeSubtotal() => this.Subtotal.HasValue;

        public decimal? TaxAmount { get; set; }
        public bool ShouldSerializeTaxAmount() => this.TaxAmount.HasValue;

        [JsonProperty("ShippingNet")]
        public decimal? ShippingNetAmount { get; set; }
        public bool ShouldSerializeShippingNetAmount() => this.ShippingNetAmount.HasValue;

        [JsonProperty("ShippingTax")]
        public decimal? ShippingTaxAmount { get; set; }
        public bool ShouldSerializeShippingTaxAmount() => this.ShippingTaxAmount.HasValue;

        public decimal? ShippingCost { get; set; }
        public bool ShouldSerializeShippingCost() => this.ShippingCost.HasValue;

        /// <summary>
        /// A Discount of 0 is still written; only a missing value is skipped.
        /// </summary>
        public decimal? Discount { get; set; }
        public bool ShouldSerializeDiscount() => this.Discount.HasValue;

        public decimal? Total { get; set; }
        public bool ShouldSerializeTotal() => this.Total.HasValue;
    }
}
