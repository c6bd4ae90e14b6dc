/*
 * A serialisable data holder for one product link inside a Magento bundle option; its fields are
 * nullable, so a field missing from the payload stays null instead of becoming zero or false.
 */
using System;
using System.Xml.Serialization;
using Quaberia.Core.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Objects.Common
{
    // BundleDataLink -- auto-generated
    // Documentation at http://devdocs.magento.com/codelinks/attributes.html#BundleDataLink
    // Generated 2023-06-28T19:43:38+00:00
    // VERSION: "2.4.5"
    [Serializable()]
    public class BundleDataLink : CustomObject
    {
        public string id { get; set; }
        public string sku { get; set; }
        public int? option_id { get; set; }
        public double? qty { get; set; }
        public int? position { get; set; }
        public bool? is_default { get; set; }
        public double? price { get; set; }
        public int? price_type { get; set; }
        public int? can_change_quantity { get; set; }
    }
}
