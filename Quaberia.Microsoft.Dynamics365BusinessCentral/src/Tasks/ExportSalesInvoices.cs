/*
 * Exports sales invoices with their lines, and optionally each invoice's PDF, building on
 * BaseSalesDocumentExport. AddParameters expands the lines, adds pdfDocument when
 * ExportPdfDocuments is true, then lets the base class add its own parameters. ProcessRecord runs
 * the base processing first, then downloads each PDF's content from its read link into
 * PdfDocumentContent. This costs one extra request per invoice that has a PDF.
 */
using System.ComponentModel;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Lookup;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tasks
{
    // Web Service: /api/v2.0/salesInvoices

    [Task("Export Sales Invoices", TaskCategory.Workflow)]
    [HelpLink("https://docs.integration-platform.example/workflow/documentation/dynamics-365-business-central/export-sales-invoices.html")]
    public class ExportSalesInvoices : BaseSalesDocumentExport<Model.SalesInvoice, Model.SalesInvoiceLine>
    {
        // Task Settings

        [Category("Export Settings")]
        [DisplayName("Export PDF Documents")]
        [Description("Set to true to include PDF documents in the export")]
        public bool ExportPdfDocuments { get; set; }

        public ExportSalesInvoices() : base("sales_invoices")
        {
            Name = "Export Sales Invoices";

            // PDF download is on unless the setting is turned off.
            ExportPdfDocuments = true;
        }

        // BaseExportTask

        protected override IGettableApi<Model.SalesInvoice> GetApi()
        {
            return Client.SalesInvoices;
        }

        protected override void AddParameters(ODataParameters parameters)
        {
            parameters.Expand.Add("salesInvoiceLines");

            if (ExportPdfDocuments)
            {
                parameters.Expand.Add("pdfDocument");
            }

            // Called last, so the base's additions follow salesInvoiceLines and pdfDocument.
            base.AddParameters(parameters);
        }

        protected override void ProcessRecord(Model.SalesInvoice record)
        {
            base.ProcessRecord(record);

            // Skips the download when the setting is off or the invoice came back without a
            // PdfDocument.
            if (ExportPdfDocuments && record.PdfDocument != null)
            {
                record.PdfDocument.PdfDocumentContent = Client.DownloadFile(record.PdfDocument.PdfDocumentContentReadLink);
            }
        }
    }
}
