/*
 * Groups the type-specific extras of a Magento product: bundle options, downloadable links and
 * samples, the stock item, and configurable options and links.
 */
using System;
using System.Xml.Serialization;
using Quaberia.Core.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Objects.Common
{
    // CatalogDataProductExtension -- auto-generated
    // Documentation at http://devdocs.magento.com/codelinks/attributes.html#CatalogDataProductExtension
    // Generated 2023-06-28T19:43:38+00:00
    // VERSION: "2.4.5"
    [Serializable()]
    public class CatalogDataProductExtension : CustomObject
    {
        /// <summary>
        /// Each XmlArrayItem name sets the element used for every entry, and IsNullable writes a
        /// null array as a nil element.
        /// </summary>
        [XmlArray(IsNullable = true), XmlArrayItem("bundle_product_option")]
        public BundleDataOption[] bundle_product_options { get; set; }
        [XmlArray(IsNullable = true), XmlArrayItem("downloadable_product_link")]
        public DownloadableDataLink[] downloadable_product_links { get; set; }
        [XmlArray(IsNullable = true), XmlArrayItem("downloadable_product_sample")]
        public DownloadableDataSample[] downloadable_product_samples { get; set; }
        public CatalogInventoryDataStockItem stock_item { get; set; }
        [XmlArray(IsNullable = true), XmlArrayItem("configurable_product_option")]
        public ConfigurableProductDataOption[] configurable_product_options { get; set; }
        /// <summary>
        /// Holds plain integers with no item name, so XmlSerializer writes each entry under its
        /// default int element.
        /// </summary>
        [XmlArray(IsNullable = true)]
        public int[] configurable_product_links { get; set; }
    }
}
