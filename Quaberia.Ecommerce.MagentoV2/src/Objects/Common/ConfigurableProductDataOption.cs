/*
 * Describes one configurable-product option: the attribute it varies on, its label and position,
 * and the value indexes that make up its choices.
 */
using System;
using System.Xml.Serialization;
using Quaberia.Core.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Objects.Common
{
    // ConfigurableProductDataOption -- auto-generated
    // Documentation at http://devdocs.magento.com/codelinks/attributes.html#ConfigurableProductDataOption
    // Generated 2023-06-28T19:43:38+00:00
    // VERSION: "2.4.5"
    [Serializable()]
    public class ConfigurableProductDataOption : CustomObject
    {
        public int? id { get; set; }
        /// <summary>
        /// attribute_id is a string, while id and product_id are integers.
        /// </summary>
        public string attribute_id { get; set; }
        public string label { get; set; }
        public int? position { get; set; }
        public bool? is_use_default { get; set; }
        /// <summary>
        /// Each entry is written as a value element.
        /// </summary>
        [XmlArray(IsNullable = true), XmlArrayItem("value")]
        public ConfigurableProductDataOptionValue[] values { get; set; }
        public int? product_id { get; set; }
    }
}
