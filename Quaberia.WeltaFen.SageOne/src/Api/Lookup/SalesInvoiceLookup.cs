/*
 * Invoice lookup for sales invoices, numbered by invoice_number and searched on sales_invoices.
 */
using WeltaFen.SageOne.Api.Objects.Invoice.Sales;

namespace WeltaFen.SageOne.Api.Lookup
{
    public class SalesInvoiceLookup : BaseInvoiceLookup<SalesInvoice>
    {
        public SalesInvoiceLookup(SageOneApiClient client) : base(client)
        {
        }

        protected override string GetInvoiceNumber(SalesInvoice invoice)
        {
            return invoice.invoice_number;
        }

        /// <summary>
        /// This string goes into the requested attributes and must match the property read by
        /// GetInvoiceNumber.
        /// </summary>
        protected override string GetInvoiceNumberField()
        {
            return "invoice_number";
        }

        protected override string GetResource()
        {
            return "sales_invoices";
        }
    }
}
