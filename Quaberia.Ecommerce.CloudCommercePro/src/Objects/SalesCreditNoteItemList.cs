/*
 * Holds credit-note line items under the XML type name LineItems and converts between this list
 * and a PaymentItem array. Each element goes through SalesCreditNoteItem's implicit operators.
 * Null or empty input on either side gives an empty result rather than null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using SL = Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService;
using System.Linq;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects
{
    [XmlType("LineItems")]
    public class SalesCreditNoteItemList : List<SalesCreditNoteItem>
    {
        public static implicit operator SalesCreditNoteItemList(SL.PaymentItem[] apiItems)
        {
            var o = new SalesCreditNoteItemList();

            if(apiItems != null && apiItems.Count() > 0)
            {
                foreach(var item in apiItems)
                {
                    o.Add(item);
                }
            }

            return o;
        }

        /// <summary>
        /// Example: a list of two items yields a new two-element array whose items are newly built
        /// PaymentItem objects, not shared ones.
        /// </summary>
        public static implicit operator SL.PaymentItem[](SalesCreditNoteItemList items)
        {
            var o = new List<SL.PaymentItem>();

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
