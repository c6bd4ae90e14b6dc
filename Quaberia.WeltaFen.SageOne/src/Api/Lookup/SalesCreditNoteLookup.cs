/*
 * Invoice lookup for sales credit notes, numbered by credit_note_number and searched on
 * sales_credit_notes.
 */
using WeltaFen.SageOne.Api.Objects.Invoice.Sales;

namespace WeltaFen.SageOne.Api.Lookup
{
    public class SalesCreditNoteLookup : BaseInvoiceLookup<SalesCreditNote>
    {
        public SalesCreditNoteLookup(SageOneApiClient client) : base(client)
        {
        }

        protected override string GetInvoiceNumber(SalesCreditNote invoice)
        {
            return invoice.credit_note_number;
        }

        /// <summary>
        /// This string goes into the requested attributes, so it must match the property read by
        /// GetInvoiceNumber.
        /// </summary>
        protected override string GetInvoiceNumberField()
        {
            return "credit_note_number";
        }

        protected override string GetResource()
        {
            return "sales_credit_notes";
        }
    }
}
