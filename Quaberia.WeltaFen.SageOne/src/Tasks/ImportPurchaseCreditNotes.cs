/*
 * Imports purchase credit notes from the company's purchase_credit_notes collection into the Sage
 * purchase_credit_notes resource. It uses the shared invoice steps with vendor contacts, the
 * expenses ledger area and the credit note line array.
 */
using System.Collections.Generic;
using WeltaFen.SageOne.Api.Objects;
using WeltaFen.SageOne.Api.Objects.Invoice;
using WeltaFen.SageOne.Api.Objects.Invoice.Purchase;
using WeltaFen.SageOne.Objects;
using Quaberia.Core.Attributes;

namespace WeltaFen.SageOne.Tasks
{
    [Task("Import Purchase Credit Notes", "Workflow")]
    [HelpLink("sage-business-cloud/import-purchase-credit-notes.html")]
    public class ImportPurchaseCreditNotes : ImportInvoices<PurchaseCreditNote>
    {
        #region Constructors and Destructors

        public ImportPurchaseCreditNotes() : base("purchase_credit_notes")
        {
            Name = "Import Purchase Credit Notes";
        }

        #endregion

        #region Protected Functions

        protected override List<PurchaseCreditNote> GetCollection(SageOneCompany company)
        {
            return company.purchase_credit_notes;
        }

        protected override ContactTypeIdEnum GetContactType()
        {
            // Contacts are matched among vendors, and the 'no matching' error names a vendor.
            return ContactTypeIdEnum.VENDOR;
        }

        protected override InvoiceLine[] GetInvoiceLines(PurchaseCreditNote record)
        {
            // Credit notes keep their lines in credit_note_lines, which is the array the invoice
            // base's ProcessRecord walks for this type.
            return record.credit_note_lines;
        }

        protected override LedgerAccountAreaEnum GetLedgerAccountAreaEnum()
        {
            return LedgerAccountAreaEnum.expenses;
        }

        protected override string GetResource()
        {
            return "purchase_credit_notes";
        }

        #endregion
    }
}
