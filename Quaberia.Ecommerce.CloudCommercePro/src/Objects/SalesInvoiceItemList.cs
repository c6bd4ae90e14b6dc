/*
 * Holds invoice line items under the XML type name LineItems, the same name
 * SalesCreditNoteItemList uses, and converts between this list and the service's SageInvoiceItem
 * array. Each element goes through SalesInvoiceItem's conversions. Null or empty input on either
 * side gives an empty result, never null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using SL = Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService;
using System.Linq;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects
{
    [XmlType("LineItems")]
    public class SalesInvoiceItemList : List<SalesInvoiceItem>
    {
        public static implicit operator SalesInvoiceItemList(SL.SageInvoiceItem[] apiItems)
        {
            var o = new SalesInvoiceItemList();

            if(apiItems != null && apiItems.Count() > 0)
            {
                foreach(var i in apiItems)
                {
                    var item = (SalesInvoiceItem)i;
                    o.Add(item);
                }
            }

            return o;
        }

        /// <summary>
        /// Example: a list of three items is gathered into a temporary List and copied out by
        /// ToArray as a three-element array.
        /// </summary>
        public static implicit operator SL.SageInvoiceItem[] (SalesInvoiceItemList items)
        {
            var o = new List<SL.SageInvoiceItem>();

            if(items != null && items.Count > 0)
            {
                foreach(var item in items)
                {
                o.Add(item);
                }
            }

            return o.ToArray();
        }
    }
}
