/*
 * Exports sales quotes with their lines, and optionally each quote's PDF, through
 * BaseSalesDocumentExport. AddParameters requests lines, and pdfDocument when enabled, before
 * calling the base. ProcessRecord runs the base processing, then fetches the PDF content from the
 * record's read link. This adds one request per quote that carries a PDF object.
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
    // Web Service: /api/v2.0/salesQuotes

    [Task("Export Sales Quotes", TaskCategory.Workflow)]
    [HelpLink("https://docs.integration-platform.example/workflow/documentation/dynamics-365-business-central/export-sales-quotes.html")]
    public class ExportSalesQuotes : BaseSalesDocumentExport<Model.SalesQuote, Model.SalesQuoteLine>
    {
        // Task Settings

        [Category("Export Settings")]
        [DisplayName("Export PDF Documents")]
        [Description("Set to true to include PDF documents in the export")]
        public bool ExportPdfDocuments { get; set; }

        public ExportSalesQuotes() : base("sales_quotes")
        {
            Name = "Export Sales Quotes";

            // On by default, so PDFs are requested and downloaded unless switched off.
            ExportPdfDocuments = true;
        }

        // BaseExportTask

        protected override IGettableApi<Model.SalesQuote> GetApi()
        {
            return Client.SalesQuotes;
        }

        protected override void AddParameters(ODataParameters parameters)
        {
            parameters.Expand.Add("salesQuoteLines");

            if (ExportPdfDocuments)
            {
                parameters.Expand.Add("pdfDocument");
            }

            // The base call comes after the local names, so its additions follow them.
            base.AddParameters(parameters);
        }

        protected override void ProcessRecord(Model.SalesQuote record)
        {
            base.ProcessRecord(record);

            // Both conditions must hold. With the setting off, or a null PdfDocument, no download
            // is made.
            if (ExportPdfDocuments && record.PdfDocument != null)
            {
                record.PdfDocument.PdfDocumentContent = Client.DownloadFile(record.PdfDocument.PdfDocumentContentReadLink);
            }
        }
    }
}
