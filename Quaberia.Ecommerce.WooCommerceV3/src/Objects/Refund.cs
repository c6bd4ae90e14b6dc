using Newtonsoft.Json;
using Quaberia.Ecommerce.WooCommerceV3.Serialization;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.WooCommerceV3.Objects
{
    /// <summary>
    /// A WooCommerce refund.
    /// </summary>
    [XmlType("refund")]
    [JsonRoot("refund")]
    public class Refund : BaseWooCommerceObject
    {
        /// <summary>
        /// The refund amount.
        /// </summary>
        public decimal? amount { get; set; }

        /// <summary>
        /// Reason for refund.
        /// </summary>
        public string reason { get; set; }

        /// <summary>
        /// Refund meta data.
        /// </summary>
        [XmlArrayItem("meta")]
        public Meta[] meta_data { get; set; }

        /// <summary>
        /// Line items data.
        /// </summary>
        [XmlArrayItem("line_item")]
        public LineItem[] line_items { get; set; }

        /// <summary>
        /// Refund total.
        /// </summary>
        public decimal? total { get; set; }
    }
}
