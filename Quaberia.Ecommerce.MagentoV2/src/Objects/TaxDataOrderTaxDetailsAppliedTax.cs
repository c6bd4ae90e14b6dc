/*
 * One tax applied to an order or an order item, with its code, title and percent, and with amount
 * and base_amount kept side by side.
 */
using System;
using System.Xml.Serialization;
using Quaberia.Core.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    // TaxDataOrderTaxDetailsAppliedTax -- auto-generated
    // Documentation at http://devdocs.magento.com/codelinks/attributes.html#TaxDataOrderTaxDetailsAppliedTax
    // Generated 2023-06-28T19:43:38+00:00
    // VERSION: "2.4.5"
    [Serializable()]
    public class TaxDataOrderTaxDetailsAppliedTax : CustomObject
    {
        public string code { get; set; }
        public string title { get; set; }
        /// <summary>
        /// percent is stored apart from the amounts; nothing here derives one from the other.
        /// </summary>
        public double? percent { get; set; }
        public double? amount { get; set; }
        public double? base_amount { get; set; }
    }
}
