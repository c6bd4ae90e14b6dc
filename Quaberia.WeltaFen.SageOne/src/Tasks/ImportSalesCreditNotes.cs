/*
 * Imports sales credit notes from the company's sales_credit_notes collection into Sage, using the
 * invoice base with customer contacts, the sales ledger area and credit_note_lines. ProcessRecord
 * extends the shared steps. After the contact, date and lines are resolved, it passes both
 * addresses to ContactHelper for upload and matches the shipping tax rate to a Sage id.
 */
using System.Collections.Generic;
using WeltaFen.SageOne.Api.Objects;
using WeltaFen.SageOne.Api.Objects.Invoice;
using WeltaFen.SageOne.Api.Objects.Invoice.Sales;
using WeltaFen.SageOne.Helpers;
using WeltaFen.SageOne.Objects;
using Quaberia.Core.Attributes;

namespace WeltaFen.SageOne.Tasks
{
    [Task("Import Sales Credit Notes", "Workflow")]
    [HelpLink("sage-business-cloud/import-sales-credit-notes.html")]
    public class ImportSalesCreditNotes : ImportInvoices<SalesCreditNote>
    {
        #region Constructors and Destructors

        public ImportSalesCreditNotes() : base("sales_credit_notes")
        {
            Name = "Import Sales Credit Notes";
        }

        #endregion

        #region Protected Functions

        protected override List<SalesCreditNote> GetCollection(SageOneCompany company)
        {
            return company.sales_credit_notes;
        }

        protected override ContactTypeIdEnum GetContactType()
        {
            return ContactTypeIdEnum.CUSTOMER;
        }

        protected override InvoiceLine[] GetInvoiceLines(SalesCreditNote record)
        {
            // The invoice base walks credit_note_lines for this type rather than invoice_lines.
            return record.credit_note_lines;
        }

        protected override LedgerAccountAreaEnum GetLedgerAccountAreaEnum()
        {
            return LedgerAccountAreaEnum.sales;
        }

        protected override string GetResource()
        {
            return "sales_credit_notes";
        }

        protected override bool ProcessRecord(SalesCreditNote record)
        {
            // Address and shipping tax handling only run after the shared invoice processing
            // succeeds; when that fails, the method returns false without them.
            if (base.ProcessRecord(record))
            {
                #region Process Addresses

                if (record.main_address != null)
                {
                    // Each address is processed only when present; a null address stays null.
                    ContactHelper.ProcessAddressForUpload(record.main_address);
                }

                if (record.delivery_address != null)
                {
                    ContactHelper.ProcessAddressForUpload(record.delivery_address);
                }

                #endregion
                #region Match Tax Rate

                if (string.IsNullOrEmpty(record.shipping_tax_rate_id) && record.shipping_tax_rate != null)
                {
                    // This uses the tax rate lookup created in ImportInvoices.Initialise, and a
                    // shipping_tax_rate_id given directly is kept.
                    record.shipping_tax_rate_id = _taxRateLookup.GetTaxRateId(record.shipping_tax_rate);
                    if (string.IsNullOrEmpty(record.shipping_tax_rate_id))
                    {
                        // Failing to match the shipping tax rate fails the whole credit note, even
                        // though all its lines were resolved.
                        LogError(record, $"No matching tax rate was found in Sage Business Cloud Accounting with name '{record.shipping_tax_rate.name}'.");

                        return false;
                    }
                }

                #endregion

                return true;
            }

            return false;
        }

        #endregion
    }
}
