/*
 * Holds one choice of a configurable-product option as a nullable value_index, which
 * ConfigurableProductDataOption collects in its values array.
 */
using System;
using System.Xml.Serialization;
using Quaberia.Core.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Objects.Common
{
    // ConfigurableProductDataOptionValue -- auto-generated
    // Documentation at http://devdocs.magento.com/codelinks/attributes.html#ConfigurableProductDataOptionValue
    // Generated 2023-06-28T19:43:38+00:00
    // VERSION: "2.4.5"
    [Serializable()]
    public class ConfigurableProductDataOptionValue : CustomObject
    {
        public int? value_index { get; set; }
    }
}
