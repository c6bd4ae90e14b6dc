/*
 * Holds invoices under the XML type name SalesInvoices. The implicit operator converts a service
 * array element by element and returns an empty list for a null or empty array. A null element
 * becomes an invoice with default fields.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using SL = Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService;
using System.Linq;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects
{
    [XmlType("SalesInvoices")]
    public class SalesInvoiceList : List<SalesInvoice>
    {

        public static implicit operator SalesInvoiceList(SL.SalesInvoice[] invoices)
        {
            var o = new SalesInvoiceList();

            if (invoices != null && invoices.Count() > 0)
            {
                foreach (var i in invoices)
                {
                    var invoice = (SalesInvoice)i;
                    o.Add(invoice);
                }
            }

            return o;
        }
    }
}
