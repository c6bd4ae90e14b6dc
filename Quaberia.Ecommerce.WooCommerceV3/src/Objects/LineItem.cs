using System.Xml.Serialization;

namespace Quaberia.Ecommerce.WooCommerceV3.Objects
{
    /// <summary>
    /// A WooCommerce line item.
    /// </summary>
    public class LineItem
    {
        /// <summary>
        /// Item ID.
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// Product name.
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// Product ID.
        /// </summary>
        public int? product_id { get; set; }

        /// <summary>
        /// Variation ID, if applicable.
        /// </summary>
        public int? variation_id { get; set; }

        /// <summary>
        /// Quantity ordered.
        /// </summary>
        public int? quantity { get; set; }

        /// <summary>
        /// Tax class of product.
        /// </summary>
        public string tax_class { get; set; }

        /// <summary>
        /// Line subtotal (before discounts).
        /// </summary>
        public decimal? subtotal { get; set; }

        /// <summary>
        /// Line subtotal tax (before discounts).
        /// </summary>
        public decimal? subtotal_tax { get; set; }

        /// <summary>
        /// Line total (after discounts).
        /// </summary>
        public decimal? total { get; set; }

        /// <summary>
        /// Line total tax (after discounts).
        /// </summary>
        public decimal? total_tax { get; set; }

        /// <summary>
        /// Tax rates.
        /// </summary>
        [XmlArrayItem("tax_line")]
        public TaxLine[] taxes { get; set; }

        /// <summary>
        /// Line item meta data.
        /// </summary>
        [XmlArrayItem("meta")]
        public Meta[] meta_data { get; set; }

        /// <summary>
        /// Product SKU.
        /// </summary>
        public string sku { get; set; }

        /// <summary>
        /// Unit price of item.
        /// </summary>
        public decimal? price { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public LineItem()
        {
        }
    }
}
