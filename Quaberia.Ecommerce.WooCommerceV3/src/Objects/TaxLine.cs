namespace Quaberia.Ecommerce.WooCommerceV3.Objects
{
    /// <summary>
    /// A WooCommerce tax line.
    /// </summary>
    public class TaxLine
    {
        /// <summary>
        /// Item ID.
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// Tax rate code.
        /// </summary>
        public string rate_code { get; set; }

        /// <summary>
        /// Tax rate ID.
        /// </summary>
        public string rate_id { get; set; }

        /// <summary>
        /// Tax rate label.
        /// </summary>
        public string label { get; set; }

        /// <summary>
        /// Shows if the tax is compound.
        /// </summary>
        public bool? compound { get; set; }

        /// <summary>
        /// Tax total.
        /// </summary>
        public decimal? tax_total { get; set; }

        /// <summary>
        /// Shipping tax total.
        /// </summary>
        public decimal? shipping_tax_total { get; set; }

        /// <summary>
        /// Tax line meta data.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem("meta")]
        public Meta[] meta_data { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public TaxLine()
        {
        }
    }
}
