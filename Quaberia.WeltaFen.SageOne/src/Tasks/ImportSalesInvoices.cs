/*
 * Imports sales invoices from the company's sales_invoices collection into Sage, using the invoice
 * base with customer contacts, the sales ledger area and invoice_lines. ProcessRecord extends the
 * shared steps. After the contact, date and lines are resolved, it passes both addresses to
 * ContactHelper for upload and matches the shipping tax rate to a Sage id.
 */
using System;
using System.Collections.Generic;
using WeltaFen.SageOne.Api.Objects;
using WeltaFen.SageOne.Api.Objects.Invoice;
using WeltaFen.SageOne.Api.Objects.Invoice.Sales;
using WeltaFen.SageOne.Helpers;
using WeltaFen.SageOne.Objects;
using Quaberia.Core.Attributes;

namespace WeltaFen.SageOne.Tasks
{
    [Serializable]
    [Task("Import Sales Invoices", "Workflow")]
    [HelpLink("sage-business-cloud/import-sales-invoices.html")]
    public class ImportSalesInvoices : ImportInvoices<SalesInvoice>
    {
        #region Constructors and Destructors

        public ImportSalesInvoices() : base("sales_invoices")
        {
            Name = "Import Sales Invoices";
        }

        #endregion

        #region Protected Functions

        protected override ContactTypeIdEnum GetContactType()
        {
            // Contacts are matched among customers, and the 'no matching' error names a customer.
            return ContactTypeIdEnum.CUSTOMER;
        }

        protected override InvoiceLine[] GetInvoiceLines(SalesInvoice record)
        {
            return record.invoice_lines;
        }

        protected override LedgerAccountAreaEnum GetLedgerAccountAreaEnum()
        {
            return LedgerAccountAreaEnum.sales;
        }

        protected override List<SalesInvoice> GetCollection(SageOneCompany company)
        {
            return company.sales_invoices;
        }

        protected override string GetResource()
        {
            return "sales_invoices";
        }

        protected override bool ProcessRecord(SalesInvoice record)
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
                        // Failing to match the shipping tax rate fails the whole invoice, even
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
