/*
 * Imports purchase invoices from the company's purchase_invoices collection into the Sage
 * purchase_invoices resource. It uses the shared invoice steps with vendor contacts, the expenses
 * ledger area and the invoice_lines array.
 */
using System;
using System.Collections.Generic;
using WeltaFen.SageOne.Api.Objects;
using WeltaFen.SageOne.Api.Objects.Invoice;
using WeltaFen.SageOne.Api.Objects.Invoice.Purchase;
using WeltaFen.SageOne.Objects;
using Quaberia.Core.Attributes;

namespace WeltaFen.SageOne.Tasks
{
    [Serializable]
    [Task("Import Purchase Invoices", "Workflow")]
    [HelpLink("sage-business-cloud/import-purchase-invoices.html")]
    public class ImportPurchaseInvoices : ImportInvoices<PurchaseInvoice>
    {
        #region Constructors and Destructors

        public ImportPurchaseInvoices() : base("purchase_invoices")
        {
            Name = "Import Purchase Invoices";

            // The ImportInvoices constructor already sets PreventReprocessing to true, so after
            // this line it is still true.
            PreventReprocessing = true;
        }

        #endregion

        #region Protected Functions

        protected override ContactTypeIdEnum GetContactType()
        {
            return ContactTypeIdEnum.VENDOR;
        }

        protected override InvoiceLine[] GetInvoiceLines(PurchaseInvoice record)
        {
            // ProcessRecord in the invoice base resolves each of these lines through ProcessItem
            // and stops at the first that fails.
            return record.invoice_lines;
        }

        protected override LedgerAccountAreaEnum GetLedgerAccountAreaEnum()
        {
            return LedgerAccountAreaEnum.expenses;
        }

        protected override List<PurchaseInvoice> GetCollection(SageOneCompany company)
        {
            return company.purchase_invoices;
        }

        protected override string GetResource()
        {
            return "purchase_invoices";
        }

        #endregion
    }
}
