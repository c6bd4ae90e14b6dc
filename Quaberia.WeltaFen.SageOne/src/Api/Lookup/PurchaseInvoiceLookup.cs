/*
 * Invoice lookup for purchase invoices, numbered by invoice_number and searched on
 * purchase_invoices.
 */
using WeltaFen.SageOne.Api.Objects.Invoice.Purchase;

namespace WeltaFen.SageOne.Api.Lookup
{
    public class PurchaseInvoiceLookup : BaseInvoiceLookup<PurchaseInvoice>
    {
        public PurchaseInvoiceLookup(SageOneApiClient client) : base(client)
        {
        }

        protected override string GetInvoiceNumber(PurchaseInvoice invoice)
        {
            return invoice.invoice_number;
        }

        /// <summary>
        /// This string goes into the requested attributes, so it must match the property read by
        /// GetInvoiceNumber.
        /// </summary>
        protected override string GetInvoiceNumberField()
        {
            return "invoice_number";
        }

        protected override string GetResource()
        {
            return "purchase_invoices";
        }
    }
}
