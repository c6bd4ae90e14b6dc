/*
 * Holds credit notes under the XML type name SalesCreditNotes. The implicit operator converts a
 * service array element by element and returns an empty list for a null or empty array. A null
 * element becomes a credit note with default fields.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using SL = Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService;
using System.Linq;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects
{
    [XmlType("SalesCreditNotes")]
    public class SalesCreditNoteList : List<SalesCreditNote>
    {
        public static implicit operator SalesCreditNoteList(SL.SalesCreditNote[] salesCredits)
        {
            var o = new SalesCreditNoteList();

            if(salesCredits != null && salesCredits.Count() > 0)
            {
                foreach(var sc in salesCredits)
                {
                    var creditNote = (SalesCreditNote)sc;
                    o.Add(creditNote);
                }
            }

            return o;
        }
    }
}
