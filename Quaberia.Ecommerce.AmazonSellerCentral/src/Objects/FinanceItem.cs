/*
 * A serializable finance line holding an id, SKU, quantity and total. ShouldSerializeQty and
 * ShouldSerializeTotal let a serializer that honours that naming pattern omit the quantity or
 * total when it has no value.
 */
using System;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Objects
{
    [Serializable]
    public class FinanceItem
    {
        public string Id { get; set; }

        public string Sku { get; set; }

        public double? Qty { get; set; }

        public double? Total { get; set; }

        public FinanceItem()
        {
        }

        public FinanceItem(string id, string sku, double? qty, double? total)
        {
            Id = id;
            Sku = sku;
            Qty = qty;
            Total = total;
        }

        public bool ShouldSerializeQty()
        {
            return Qty.HasValue;
        }

        public bool ShouldSerializeTotal()
        {
            return Total.HasValue;
        }
    }
}
