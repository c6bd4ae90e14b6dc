/*
 * Exports purchase invoices with their lines always expanded, and optionally their PDF document.
 * Shared expands and per-record handling come from the purchase document base. When PDFs are
 * enabled, each invoice's PDF content is downloaded into the record after the base processing has
 * run.
 */
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tasks
{
    [Task("Export Purchase Invoices", "Workflow")]
    [HelpLink("https://docs.example/workflow/documentation/dynamics-365-business-central/export-purchase-invoices.html")]
    public class ExportPurchaseInvoices : BasePurchaseDocumentExport<PurchaseInvoice, PurchaseInvoiceLine>
    {
        [Category("Export Settings")]
        [DisplayName("Export PDF Documents")]
        [Description("Set to true to include PDF documents in the export")]
        public bool ExportPdfDocuments { get; set; }

        public ExportPurchaseInvoices() : base("purchase_invoices")
        {
            Name = "Export Purchase Invoices";
            ExportPdfDocuments = false;
        }

        protected override IGettableApi<PurchaseInvoice> GetApi()
        {
            return Client.PurchaseInvoices;
        }

        /// <summary>
        /// Invoice lines and the optional PDF are added before the base class adds its own expands,
        /// so all of them end up in one parameter set.
        /// </summary>
        protected override void AddParameters(ODataParameters parameters)
        {
            parameters.Expand.Add("purchaseInvoiceLines");

            if (ExportPdfDocuments)
                parameters.Expand.Add("pdfDocument");

            base.AddParameters(parameters);
        }

        /// <summary>
        /// The base processing runs first, then the PDF step.
        /// </summary>
        protected override void ProcessRecord(PurchaseInvoice record)
        {
            base.ProcessRecord(record);
            // Download happens only when the switch is on and the PDF was expanded into the
            // record. The result replaces PdfDocumentContent.
            if (ExportPdfDocuments && record.PdfDocument != null)
                record.PdfDocument.PdfDocumentContent = Client.DownloadFile(record.PdfDocument?.PdfDocumentContentReadLink);
        }
    }
}
