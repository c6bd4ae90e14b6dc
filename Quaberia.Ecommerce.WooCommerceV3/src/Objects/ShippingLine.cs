namespace Quaberia.Ecommerce.WooCommerceV3.Objects
{
    /// <summary>
    /// A WooCommerce shipping line.
    /// </summary>
    public class ShippingLine
    {
        /// <summary>
        /// Item ID.
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// Shipping method title.
        /// </summary>
        public string method_title { get; set; }

        /// <summary>
        /// Shipping method ID.
        /// </summary>
        public string method_id { get; set; }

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
        [System.Xml.Serialization.XmlArrayItem("tax_line")]
        public TaxLine[] taxes { get; set; }

        /// <summary>
        /// Shipping line meta data.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem("meta")]
        public Meta[] meta_data { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public ShippingLine()
        {
        }
    }
}
