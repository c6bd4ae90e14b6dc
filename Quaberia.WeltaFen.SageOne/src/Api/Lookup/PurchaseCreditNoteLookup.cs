/*
 * Invoice lookup for purchase credit notes: the number lives in credit_note_number and searches go
 * to purchase_credit_notes.
 */
using WeltaFen.SageOne.Api.Objects.Invoice.Purchase;

namespace WeltaFen.SageOne.Api.Lookup
{
    public class PurchaseCreditNoteLookup : BaseInvoiceLookup<PurchaseCreditNote>
    {
        public PurchaseCreditNoteLookup(SageOneApiClient client) : base(client)
        {
        }

        protected override string GetInvoiceNumber(PurchaseCreditNote invoice)
        {
            return invoice.credit_note_number;
        }

        /// <summary>
        /// Must name the same field that GetInvoiceNumber reads, since the base requests this
        /// attribute and then compares on that property.
        /// </summary>
        protected override string GetInvoiceNumberField()
        {
            return "credit_note_number";
        }

        protected override string GetResource()
        {
            return "purchase_credit_notes";
        }
    }
}
