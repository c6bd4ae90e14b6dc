/*
 * Defines the Import Purchase Quotes workflow task and the runtime that does its work. The task
 * holds the user's import settings. Each run copies those settings onto a new runtime and calls
 * its generic Run, passing the task, progress, log and input through. The runtime fixes the
 * document type to quote, rejects records with job sites on lines or freight, and sets the ship
 * date and ship-to address on the purchases journal. Unlike orders, it writes no project or
 * payment fields.
 */
using SimplySDK.PayableModule;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Quaberia.Core.Attributes;
using Quaberia.ERP.Sage50CAV2024_1.Model;
using Quaberia.ERP.Sage50CAV2024_1.Objects;
using SimplySDK;


namespace Quaberia.ERP.Sage50CAV2024_1.Tasks
{
    [Task("Import Purchase Quotes", "Workflow")]
    [HelpLink("sage-50-caimport-purchase-quotes.html")]
    public class ImportPurchaseQuotes : ImportPurchaseDocuments
    {
        /// <summary>
        /// Passes this task's file data type key to the base constructor and sets the display name
        /// shown for the task.
        /// </summary>
        public ImportPurchaseQuotes() : base("purchase_quotes")
        {
            Name = "Import Purchase Quotes";
        }

        protected override Core.Objects.QuaberiaObject RunInternal(Core.Interfaces.IProgress progress, Core.Interfaces.ILog log, Core.Objects.QuaberiaObject input)
        {
            // A new runtime is built on every run and given the task's current setting values, so
            // edits made to the task before a run are the ones that run uses.
            var runtime = new ImportPurchaseQuotesRuntime()
            {
                InputFile = this.InputFile,
                SuccessFile = this.SuccessFile,
                FailFile = this.FailFile,
                AlertManagementRules = this.AlertManagementRules,
                PreventReprocessing = this.PreventReprocessing,
                MatchFields = this.MatchFields,
                AutoCreateVendors = this.AutoCreateVendors,
                AutoCreateItems = this.AutoCreateItems
            };

            return runtime.Run<ImportPurchaseQuotes>(this, progress, log, input);
        }
    }

    /// <summary>
    /// This is the quote version of the order runtime: the pre-validation is the same, but fewer
    /// fields are set on the journal.
    /// </summary>
    public class ImportPurchaseQuotesRuntime : ImportPurchaseDocumentsRuntime<PurchaseQuote>
    {
        protected override DocumentTypeEnum GetTransactionType()
        {
            return DocumentTypeEnum.Quote;
        }

        protected override bool PreValidateDocumentTypeSpecificFields(PurchaseQuote record)
        {
            var isValid = true;

            // Any job site on a line item or on the freight makes the record invalid, and quotes
            // never set a header project either, so job sites are not written anywhere for quotes.
            var JobSites = record.LineItems.SelectMany(l => l.JobSites).ToList();

            if (record.Freight?.JobSites != null)
                JobSites.AddRange(record.Freight?.JobSites);

            if (JobSites.Any())
            {
                LogError(record, $"JobSites can't be specified at the line item or freight level for purchase quotes", "Pre-validation");
                isValid = false;
            }

            return isValid;
        }

        protected override void SetDocumentTypeSpecificFields(PurchasesJournal purchasesJournal, PurchaseQuote record)
        {
            // The ship date is sent as text with an abbreviated month name, a two-digit day and a
            // four-digit year, so the month name depends on the current culture.
            if (record.ShippingDate.HasValue)
                purchasesJournal.SetShipDate(record.ShippingDate.Value.ToString("MMM dd, yyyy"));

            if (record.ShippingAddress != null)
            {
                purchasesJournal.SetShipToAddressLine(record.ShippingAddress.Address1, 1);
                purchasesJournal.SetShipToAddressLine(record.ShippingAddress.Address2, 2);
                purchasesJournal.SetShipToAddressLine(record.ShippingAddress.Address3, 3);
                purchasesJournal.SetShipToAddressLine(record.ShippingAddress.Address4, 4);
                purchasesJournal.SetShipToAddressLine(record.ShippingAddress.Address5, 5);
                purchasesJournal.SetShipToAddressLine(record.ShippingAddress.Address6, 6);
            }
            else
            {
                // With no address given, the record is filled from the six ship-to lines already
                // on the journal, so it never leaves this method with a null address.
                record.ShippingAddress = new ShippingAddress();
                record.ShippingAddress.Address1 = purchasesJournal.GetShipToAddressLine(1);
                record.ShippingAddress.Address2 = purchasesJournal.GetShipToAddressLine(2);
                record.ShippingAddress.Address3 = purchasesJournal.GetShipToAddressLine(3);
                record.ShippingAddress.Address4 = purchasesJournal.GetShipToAddressLine(4);
                record.ShippingAddress.Address5 = purchasesJournal.GetShipToAddressLine(5);
                record.ShippingAddress.Address6 = purchasesJournal.GetShipToAddressLine(6);
            }
        }
    }
}
