/*
 * A data holder for one bundle option: its title, type, required flag, ordering and the product
 * links that can fill it.
 */
using System;
using System.Xml.Serialization;
using Quaberia.Core.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Objects.Common
{
    // BundleDataOption -- auto-generated
    // Documentation at http://devdocs.magento.com/codelinks/attributes.html#BundleDataOption
    // Generated 2023-06-28T19:43:38+00:00
    // VERSION: "2.4.5"
    [Serializable()]
    public class BundleDataOption : CustomObject
    {
        public int? option_id { get; set; }
        public string title { get; set; }
        public bool? required { get; set; }
        public string type { get; set; }
        public int? position { get; set; }
        public string sku { get; set; }

        /// <summary>
        /// A null array is written as a nil element rather than left out, and each link is written
        /// as a product_link element.
        /// </summary>
        [XmlArray(IsNullable = true), XmlArrayItem("product_link")]
        public BundleDataLink[] product_links { get; set; }
    }
}
