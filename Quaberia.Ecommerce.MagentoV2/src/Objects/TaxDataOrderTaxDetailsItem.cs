/*
 * Tax details for one order item, giving its type, item_id and associated_item_id and the taxes
 * applied to it.
 */
using System;
using System.Xml.Serialization;
using Quaberia.Core.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    // TaxDataOrderTaxDetailsItem -- auto-generated
    // Documentation at http://devdocs.magento.com/codelinks/attributes.html#TaxDataOrderTaxDetailsItem
    // Generated 2023-06-28T19:43:38+00:00
    // VERSION: "2.4.5"
    [Serializable()]
    public class TaxDataOrderTaxDetailsItem : CustomObject
    {
        public string type { get; set; }
        public int? item_id { get; set; }
        public int? associated_item_id { get; set; }
        /// <summary>
        /// Reuses TaxDataOrderTaxDetailsAppliedTax and its applied_tax element, as
        /// SalesDataOrderExtension does for order-level taxes.
        /// </summary>
        [XmlArray(IsNullable = true), XmlArrayItem("applied_tax")]
        public TaxDataOrderTaxDetailsAppliedTax[] applied_taxes { get; set; }
    }
}
