/*
 * Submits retail procurement invoices one record at a time. ImportRecord sends the record alone in
 * a SubmitInvoicesRequest, passes any errors in the response to LogErrors against that record, and
 * then returns the payload whether or not errors were present.
 */
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model.VendorInvoice;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Tasks
{
    [Task("Import Retail Procurement Invoices", "Workflow")]
    [HelpLink("amazon-vendor-central-v2/import-invoices.html")]
    public class ImportInvoices : BaseRetailProcurementImportTask<Invoice>
    {
        public ImportInvoices() : base("retail_procurement_invoices")
        {
            Name = "Import Retail Procurement Invoices";
        }

        protected override TransactionIdPayload ImportRecord(Invoice record)
        {
            var submitInvoicesRequest = new SubmitInvoicesRequest
            {
                Invoices = new System.Collections.Generic.List<Invoice>()
                {
                    record
                }
            };

            var response = Client.VendorInvoices.SubmitInvoices(submitInvoicesRequest);

            // A null or empty error list skips logging entirely.
            if (response.Errors != null && response.Errors.Count > 0)
            {
                LogErrors(record, response.Errors);
            }

            return response.Payload;
        }
    }
}
