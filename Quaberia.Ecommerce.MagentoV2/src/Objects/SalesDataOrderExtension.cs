/*
 * Holds the extension attributes of a Magento sales order: order-level and per-item applied taxes,
 * a gift message, shipping assignments and the converting_from_quote flag.
 */
using System;
using System.Xml.Serialization;
using Quaberia.Core.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    // SalesDataOrderInterface -- auto-generated
    // Documentation at http://devdocs.magento.com/codelinks/attributes.html#SalesDataOrderInterface
    // Generated 2023-06-28T19:43:38+00:00
    // VERSION: "2.4.5"
    [Serializable()]
    public class SalesDataOrderExtension : CustomObject
    {
        /// <summary>
        /// Each array writes its entries under the named element and writes a null array as a nil
        /// element instead of leaving it out.
        /// </summary>
        [XmlArray(IsNullable = true), XmlArrayItem("applied_tax")]
        public TaxDataOrderTaxDetailsAppliedTax[] applied_taxes { get; set; }
        [XmlArray(IsNullable = true), XmlArrayItem("item_applied_tax")]
        public TaxDataOrderTaxDetailsItem[] item_applied_taxes { get; set; }
        public bool? converting_from_quote { get; set; }
        public GiftMessageDataMessage gift_message { get; set; }
        [XmlArray(IsNullable = true), XmlArrayItem("shipping_assignment")]
        public SalesDataOrderShippingAssignments[] shipping_assignments { get; set; }
    }
}
