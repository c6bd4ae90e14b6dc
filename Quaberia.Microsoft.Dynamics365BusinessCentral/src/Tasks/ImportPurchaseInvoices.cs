/*
 * Imports purchase invoices through the shared purchase document import, which supplies the
 * invoice and invoice line APIs. When AutoPost is set, each imported invoice can be posted
 * afterwards. If posting fails, the failure is logged as a warning and not thrown, and the invoice
 * stays imported but unposted.
 */
using System;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tasks
{
    [Task("Import Purchase Invoices", "Workflow")]
    [HelpLink("https://docs.quaberia.com/workflow/documentation/dynamics-365-business-central/import-purchase-invoices.html")]
    public class ImportPurchaseInvoices : BasePurchaseDocumentImport<PurchaseInvoice, PurchaseInvoiceLine, PurchaseInvoiceApi, PurchaseInvoiceLineApi>
    {
        #region Properties

        /// <summary>
        /// Off by default, and read only in PostProcessRecord.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Auto Post")]
        [Description("Set to true to automatically post each sales invoice.")]
        public bool AutoPost { get; set; }

        #endregion

        #region Constructors

        public ImportPurchaseInvoices() : base("purchase_invoices")
        {
            Name = "Import Purchase Invoices";
            AutoPost = false;
        }

        #endregion

        #region ImportTaskBase Implementation

        protected override PurchaseInvoiceApi GetApi()
        {
            return Client.PurchaseInvoices;
        }

        protected override PurchaseInvoiceLineApi GetLineApi()
        {
            return Client.PurchaseInvoiceLines;
        }

        #endregion

        #region BaseImportTask Overrides

        /// <summary>
        /// Posts by the Id on the imported record, so it needs an invoice that was created or
        /// matched on the server. The exception message goes into the warning and is not rethrown.
        /// </summary>
        protected override void PostProcessRecord(PurchaseInvoice importedRecord)
        {
            if (AutoPost)
            {
                try
                {
                    Client.PurchaseInvoices.Post(importedRecord.Id);
                    Parent.Log.Debug($"Successfully posted the {importedRecord.GetFriendlyIdentifier()}");
                }
                catch (Exception e)
                {
                    Parent.Log.Warning($"The {importedRecord.GetFriendlyIdentifier()} could not be posted: {e.Message}");
                }
            }
        }

        #endregion
    }
}
