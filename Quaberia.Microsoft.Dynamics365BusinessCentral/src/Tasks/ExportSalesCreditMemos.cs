/*
 * Exports sales credit memos with their lines, and optionally with each memo's PDF, building on
 * BaseSalesDocumentExport. AddParameters expands the lines, adds pdfDocument when
 * ExportPdfDocuments is true, then passes the parameters on to the base class. ProcessRecord first
 * runs the base processing, then downloads the PDF content from the record's read link. A run
 * therefore makes one extra request per memo that carries a PDF object. The list root element is
 * fixed to SalesCreditMemos.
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
    // Web Service: /api/v2.0/salesCreditMemos

    [Task("Export Sales Credit Memos", TaskCategory.Workflow)]
    [HelpLink("https://docs.integration-platform.example/workflow/documentation/dynamics-365-business-central/export-sales-credit-memos.html")]
    public class ExportSalesCreditMemos : BaseSalesDocumentExport<Model.SalesCreditMemo, Model.SalesCreditMemoLine>
    {
        // Task Settings

        [Category("Export Settings")]
        [DisplayName("Export PDF Documents")]
        [Description("Set to true to include PDF documents in the export")]
        public bool ExportPdfDocuments { get; set; }

        public ExportSalesCreditMemos() : base("sales_credit_memos")
        {
            Name = "Export Sales Credit Memos";

            // PDFs are on by default, unlike the opt-in expansions of the plain export tasks.
            ExportPdfDocuments = true;
        }

        // BaseExportTask

        protected override IGettableApi<Model.SalesCreditMemo> GetApi()
        {
            return Client.SalesCreditMemos;
        }

        protected override void AddParameters(ODataParameters parameters)
        {
            parameters.Expand.Add("salesCreditMemoLines");

            if (ExportPdfDocuments)
            {
                parameters.Expand.Add("pdfDocument");
            }

            // Runs after the local names, so any names the base class adds come after lines and
            // pdfDocument.
            base.AddParameters(parameters);
        }

        /// <summary>
        /// The type argument is ignored, and every call returns the same root name.
        /// </summary>
        protected override string GetListRootElement(System.Type type)
        {
            return "SalesCreditMemos";
        }

        protected override void ProcessRecord(Model.SalesCreditMemo record)
        {
            base.ProcessRecord(record);

            // The setting gates the download, and the null check skips a memo returned without a
            // PDF object.
            if (ExportPdfDocuments && record.PdfDocument != null)
            {
                record.PdfDocument.PdfDocumentContent = Client.DownloadFile(record.PdfDocument.PdfDocumentContentReadLink);
            }
        }
    }
}
