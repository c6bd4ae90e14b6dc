/*
 * One line of a Finance record; Qty and Total are nullable and are left out of serialized output
 * when they have no value.
 */
using System;

namespace Quaberia.Ecommerce.Amazon.Objects
{
    [Serializable]
    public class FinanceItem
    {
        public string Id { get; set; }
        public string Sku { get; set; }
        public double? Qty { get; set; }
        public double? Total { get; set; }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances when reading.
        /// </summary>
        public FinanceItem()
        {

        }

        public FinanceItem(string id, string sku, double? qty, double? total)
        {
            this.Id = id;
            this.Sku = sku;
            this.Qty = qty;
            this.Total = total;
        }

        public bool ShouldSerializeQty()
        {
            return this.Qty != null;
        }

        public bool ShouldSerializeTotal()
        {
            return this.Total != null;
        }
    }
}
