namespace Quaberia.Ecommerce.WooCommerceV3.Objects
{
    /// <summary>
    /// A WooCommerce fee line.
    /// </summary>
    public class FeeLine
    {
        /// <summary>
        /// Item ID.
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// Fee name.
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// Tax class of fee.
        /// </summary>
        public string tax_class { get; set; }

        /// <summary>
        /// Tax status of fee.
        /// </summary>
        public string tax_status { get; set; }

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
        /// Line item meta data.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem("meta")]
        public Meta[] meta_data { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public FeeLine()
        {
        }
    }
}
