/*
 * Defines the Import Purchase Invoices task, which copies its settings into an
 * ImportPurchaseInvoicesRuntime and runs it. That runtime posts records as invoice-type purchase
 * journal entries. It adds invoice-only pre-validation for job sites and attachments. Just before
 * posting, it sets the linked order or quote number, a header project, payment details, additional
 * info and an attachment.
 */
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Attributes;
using Quaberia.ERP.Sage50CAV2024_1.Model;
using Quaberia.ERP.Sage50CAV2024_1.Objects;
using SimplySDK.PayableModule;
using Quaberia.Core.Helpers;
using System;
using System.IO;
using SimplySDK.Support;

namespace Quaberia.ERP.Sage50CAV2024_1.Tasks
{
    [Task("Import Purchase Invoices", "Workflow")]
    [HelpLink("sage-50-caimport-purchase-invoices.html")]
    public class ImportPurchaseInvoices : ImportPurchaseDocuments
    {
        public ImportPurchaseInvoices() : base("purchase_invoices") 
        {
            Name = "Import Purchase Invoices";
        }

        protected override QuaberiaObject RunInternal
        (
            IProgress progress, 
            ILog log, 
            QuaberiaObject input
        )
        {
            ImportPurchaseInvoicesRuntime task;

            // Each run builds a fresh runtime from the task's current settings, then passes the
            // task itself to Run along with the progress, log and input.
            task = new ImportPurchaseInvoicesRuntime()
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

            return task.Run(this, progress, log, input);
        }
    }

    public class ImportPurchaseInvoicesRuntime : ImportPurchaseDocumentsRuntime<PurchaseInvoice>
    {
        /// <summary>
        /// Selecting the invoice type makes the base runtime store the document number in
        /// InvoiceNumber rather than in OrderQuoteNum.
        /// </summary>
        protected override DocumentTypeEnum GetTransactionType()
        { 
            return DocumentTypeEnum.Invoice;
        }

        protected override bool PreValidateDocumentTypeSpecificFields(PurchaseInvoice record)
        {
            bool preValidatedOk = true;

            // Job sites from every line and from the freight are pooled, so the checks below apply
            // to both levels at once.
            var jobSites = record.LineItems.SelectMany(l => l.JobSites).ToList();

            if (record.Freight?.JobSites != null)
                jobSites.AddRange(record.Freight?.JobSites);

            // A header JobSite can't be combined with any line or freight job site. The header
            // value is applied separately through SelectProject in SetDocumentTypeSpecificFields.
            if (!string.IsNullOrEmpty(record.JobSite) && jobSites.Count() > 0)
            {
                LogError(record, "A JobSite can't be specified at the both the header level and line item/freight levels", "Pre-validation");
                preValidatedOk = false;
            }

            if (jobSites.Any(j => string.IsNullOrEmpty(j.Site)))
            {
                LogError(record, "A Site must be provided for every JobSite at the line item/freight level", "Pre-validation");
                preValidatedOk = false;
            }

            // Each pooled job site needs a Percentage or an Amount, because AllocateProjects sets
            // the allocation from one of them.
            if (jobSites.Any(j => j.Percentage == null && j.Amount == null))
            {
                LogError(record, "A Percentage or Amount must be provided for every JobSite at the line item/freight level", "Pre-validation");
                preValidatedOk = false;
            }

            // A file and a URL are mutually exclusive. When only one is given, a file must exist
            // on disk after conversion, and a URL must parse as an absolute URI, so a relative
            // path given as AttachmentUrl fails.
            if (!string.IsNullOrEmpty(record.AttachmentFile) && !string.IsNullOrEmpty(record.AttachmentUrl))
            {
                LogError(record, "An AttachmentFile and AttachmentUrl can't both be specified, please provide one or the other", "Pre-validation");
                preValidatedOk = false;
            }
            else if (!string.IsNullOrEmpty(record.AttachmentFile))
            {
                // The path is converted through QuaberiaObject before the existence check, so the
                // converted value is what gets checked and stored.
                record.AttachmentFile = (string)new QuaberiaObject(QuaberiaObjectType.StaticValue, record.AttachmentFile);

                if (!File.Exists(record.AttachmentFile))
                {
                    LogError(record, $"The AttachmentFile '{record.AttachmentFile}' is invalid, the file doesn't exist", "Pre-validation");
                    preValidatedOk = false;
                }
            }
            else if (!string.IsNullOrEmpty(record.AttachmentUrl))
            {
                if (!Uri.TryCreate(record.AttachmentUrl, UriKind.Absolute, out _))
                {
                    LogError(record, $"The AttachmentUrl '{record.AttachmentUrl}' is invalid, is not a valid URL", "Pre-validation");
                    preValidatedOk = false;
                }
            }

            return preValidatedOk;
        }

        protected override void SetDocumentTypeSpecificFields(PurchasesJournal purchasesJournal, PurchaseInvoice record)
        {
            // A linked document number is written as the journal's order/quote number.
            if (!string.IsNullOrEmpty(record.LinkedDocumentNumber))
            {
                purchasesJournal.SetOrderQuoteNum(record.LinkedDocumentNumber);
            }

            if (!string.IsNullOrEmpty(record.JobSite))
            {
                purchasesJournal.SelectProject(record.JobSite);
            }

            // The payment method is selected whenever it is given. The deposit account and cheque
            // number are skipped without error when the journal does not show those fields.
            if (record.Payment != null)
            {
                if (!string.IsNullOrEmpty(record.Payment.Method))
                {
                    purchasesJournal.SelectPaidByType(record.Payment.Method);
                }

                if (!string.IsNullOrEmpty(record.Payment.Account) && purchasesJournal.ShowPaidDepositAcct)
                {
                    purchasesJournal.SelectPaidDepositAccount(record.Payment.Account);
                }

                if (!string.IsNullOrEmpty(record.Payment.ChequeNumber) && purchasesJournal.ShowChequeNumber)
                {
                    purchasesJournal.ChequeNumber = record.Payment.ChequeNumber;
                }
            }

            if (record.AdditionalInfo != null)
            {
                // The additional info entry is opened and saved only when there is a date or a
                // comment to set. The date uses the same format as the journal date.
                if(record.AdditionalInfo.AdditionalDate != null || !string.IsNullOrEmpty(record.AdditionalInfo.AdditionalField))
                {
                    var additionalInfo = purchasesJournal.DoAdditionalInfo();

                    if (record.AdditionalInfo.AdditionalDate != null)
                    {
                        additionalInfo.SetAdditionalDate(record.AdditionalInfo.AdditionalDate.Value.ToString("MMM dd, yyyy"));
                    }

                    if (!string.IsNullOrEmpty(record.AdditionalInfo.AdditionalField))
                    {
                        additionalInfo.SetAdditionalComment(record.AdditionalInfo.AdditionalField);
                    }

                    additionalInfo.Save();
                }
            }

            // IsAttachmentURL is set to match whichever kind of path is assigned. Pre-validation
            // ensures that at most one of the two is present.
            if (!string.IsNullOrEmpty(record.AttachmentFile))
            {
                purchasesJournal.IsAttachmentURL = false;
                purchasesJournal.AttachmentPath = record.AttachmentFile;
            }
            else if (!string.IsNullOrEmpty(record.AttachmentUrl))
            {
                purchasesJournal.IsAttachmentURL = true;
                purchasesJournal.AttachmentPath = record.AttachmentUrl;
            }
        }
    }
}
