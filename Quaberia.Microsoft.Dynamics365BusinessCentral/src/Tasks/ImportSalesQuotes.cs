/*
 * Imports sales quotes through the shared sales document import and can send each imported quote
 * when AutoSend is set. The task has no posting option. A send failure is logged as a warning and
 * not thrown, and the quote stays imported but unsent.
 */
using System;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tasks
{
    [Task("Import Sales Quotes", "Workflow")]
    [HelpLink("https://docs.quaberia.com/workflow/documentation/dynamics-365-business-central/import-sales-quotes.html")]
    public class ImportSalesQuotes : BaseSalesDocumentImport<SalesQuote, SalesQuoteLine, SalesQuoteApi, SalesQuoteLineApi>
    {
        #region Properties

        [Category("Import Settings")]
        [DisplayName("Auto Send")]
        [Description("Set to true to automatically send each sales quote.")]
        public bool AutoSend { get; set; }

        #endregion

        #region Constructors

        public ImportSalesQuotes() : base("sales_quotes")
        {
            Name = "Import Sales Quotes";
            AutoSend = false;
        }

        #endregion

        #region ImportTaskBase Implementation

        protected override SalesQuoteApi GetApi()
        {
            return Client.SalesQuotes;
        }

        protected override SalesQuoteLineApi GetLineApi()
        {
            return Client.SalesQuoteLines;
        }

        #endregion

        #region BaseImportTask Overrides

        /// <summary>
        /// Sends by the imported record's Id, only when AutoSend is set. The exception message is
        /// included in the warning.
        /// </summary>
        protected override void PostProcessRecord(SalesQuote importedRecord)
        {
            if (AutoSend)
            {
                try
                {
                    Client.SalesQuotes.Send(importedRecord.Id);
                    Parent.Log.Debug($"Successfully sent the {importedRecord.GetFriendlyIdentifier()}");
                }
                catch (Exception e)
                {
                    Parent.Log.Warning($"Failed to send the {importedRecord.GetFriendlyIdentifier()}: {e.Message}");
                }
            }
        }

        #endregion
    }
}
