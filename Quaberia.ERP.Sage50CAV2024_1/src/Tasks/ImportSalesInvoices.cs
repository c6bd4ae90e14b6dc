/*
 * Defines the Import Sales Invoices workflow task and its runtime. On each run the task copies its
 * settings into a new ImportSalesInvoicesRuntime, which imports records as Invoice transactions
 * through the shared sales document base. The runtime adds invoice-only checks: job sites may sit
 * at header level or at line/freight level, but not both, and attachments are either a file or a
 * URL. After the common fields are written and before posting, it sets the linked document number,
 * header job site, payment details, additional info and attachment.
 */
using System;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50CAV2024_1.Helpers;
using Quaberia.ERP.Sage50CAV2024_1.Model;
using Quaberia.ERP.Sage50CAV2024_1.Objects;
using Quaberia.ERP.Sage50CAV2024_1.Properties;

namespace Quaberia.ERP.Sage50CAV2024_1.Tasks
{
    [Task("Import Sales Invoices", "Workflow")]
    [HelpLink("sage-50-caimport-sales-invoices.html")]
    public class ImportSalesInvoices : ImportSalesDocuments
    {
        /// <summary>
        /// Passes "sales_invoices" to the base constructor and sets the display name.
        /// </summary>
        public  ImportSalesInvoices()
            : base("sales_invoices") {
            Name = "Import Sales Invoices";
        }
        
        /// <summary>
        /// A new runtime is built on every run, so per-run state never carries over. Its file,
        /// alert, reprocessing, matching and auto-create settings are copied from this task's
        /// current configuration.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            return new ImportSalesInvoicesRuntime
            {
                InputFile = InputFile,
                SuccessFile = SuccessFile,
                FailFile = FailFile,
                AlertManagementRules = AlertManagementRules,
                PreventReprocessing = PreventReprocessing,
                MatchFields = MatchFields,
                AutoCreateCustomers = AutoCreateCustomers,
                AutoCreateItems = AutoCreateItems

            }.Run(this, progress, log, input);
        }
    }

    public class ImportSalesInvoicesRuntime : ImportSalesDocumentsRuntime<SalesInvoice>
    {
        protected override DocumentTypeEnum GetTransactionType()
        {
            return DocumentTypeEnum.Invoice;
        }

        protected override bool PreValidateDocumentTypeSpecificFields(SalesInvoice record)
        {
            var result = true;

            // Gathers every job site from lines and freight so the checks below apply to both
            // levels. Header-level JobSite is a single project name, set later with SelectProject.
            var allJobSites = record.LineItems.SelectMany(l => l.JobSites).ToList();
            if (record.Freight?.JobSites != null)
                allJobSites.AddRange(record.Freight?.JobSites);
            
            if (!string.IsNullOrEmpty(record.JobSite) && allJobSites.Count() > 0)
            {
                LogError(record, "A JobSite can't be specified at the both the header level and line item/freight levels", "Pre-validation");
                result = false;
            }

            // Each line/freight job site needs a Site for SetProject, and either a Percentage or
            // an Amount for AllocateProjects.
            if (allJobSites.Any(j => string.IsNullOrEmpty(j.Site)))
            {
                LogError(record, "A Site must be provided for every JobSite at the line item/freight level", "Pre-validation");
                result = false; 
            }

            if (allJobSites.Any(j => !j.Percentage.HasValue && !j.Amount.HasValue))
            {
                LogError(record, "A Percentage or Amount must be provided for every JobSite at the line item/freight level", "Pre-validation");
                result = false;
            }

            // File and URL are mutually exclusive because the journal holds a single attachment
            // path with an IsAttachmentURL flag.
            if (!string.IsNullOrEmpty(record.AttachmentFile) && !string.IsNullOrEmpty(record.AttachmentUrl))
            {
                LogError(record, "An AttachmentFile and AttachmentUrl can't both be specified, please provide one or the other", "Pre-validation");
                result = false;
            }
            else if (!string.IsNullOrEmpty(record.AttachmentFile))
            {
                // Unc the filename here, otherwise Sage can't find the file
                record.AttachmentFile = new QuaberiaObject(QuaberiaObjectType.FileValue, record.AttachmentFile);
                // The existence check runs on the converted path, which is also the path later
                // given to the journal.
                if (!System.IO.File.Exists(record.AttachmentFile))
                {
                    LogError(record, "The AttachmentFile '" + record.AttachmentFile + "' is invalid, the file doesn't exist", "Pre-validation");
                    result = false;
                }
            }
            else if (!string.IsNullOrEmpty(record.AttachmentUrl))
            {
                // Only absolute URLs are accepted; a relative path fails TryCreate with
                // UriKind.Absolute.
                if (!Uri.TryCreate(record.AttachmentUrl, UriKind.Absolute, out _))
                {
                    LogError(record, "The AttachmentUrl '" + record.AttachmentUrl + "' is invalid, is not a valid URL", "Pre-validation");
                    result = false;
                }

            }
            return result;
        }

        /// <summary>
        /// Called by the base just before Post; the invoice-specific fields go onto the journal
        /// already filled with the common values.
        /// </summary>
        protected override void SetDocumentTypeSpecificFields(SimplySDK.ReceivableModule.SalesJournal salesJournal, SalesInvoice record)
        {
            // Set original doc number (for credit notes)
            if (!string.IsNullOrEmpty(record.LinkedDocumentNumber))
                salesJournal.SetOrderQuoteNum(record.LinkedDocumentNumber);

            if (!string.IsNullOrEmpty(record.JobSite))
                salesJournal.SelectProject(record.JobSite);

            if (record.Payment != null)
            {
                if (!string.IsNullOrEmpty(record.Payment.Method))
                    salesJournal.SelectPaidByType(record.Payment.Method);
                // The deposit account and cheque number are set only when the journal shows those
                // fields. Otherwise they are skipped silently, without an error.
                if (!string.IsNullOrEmpty(record.Payment.Account) && salesJournal.ShowPaidDepositAcct)
                    salesJournal.SelectPaidDepositAccount(record.Payment.Account);
                if (!string.IsNullOrEmpty(record.Payment.ChequeNumber) && salesJournal.ShowChequeNumber)
                    salesJournal.ChequeNumber = record.Payment.ChequeNumber;
            }
            
            if (record.AdditionalInfo != null)
            {
                // The additional info section is opened and saved only when there is a date or
                // comment to write.
                if (record.AdditionalInfo.AdditionalDate.HasValue || !string.IsNullOrEmpty(record.AdditionalInfo.AdditionalField))
                {
                    var additionalInfo = salesJournal.DoAdditionalInfo();
                    if (record.AdditionalInfo.AdditionalDate.HasValue)
                        additionalInfo.SetAdditionalDate(record.AdditionalInfo.AdditionalDate.Value.ToString("MMM dd, yyyy"));
                    if (!string.IsNullOrEmpty(record.AdditionalInfo.AdditionalField))
                        additionalInfo.SetAdditionalComment(record.AdditionalInfo.AdditionalField);
                    additionalInfo.Save();
                }
            }

            // The local flag tells Sage whether AttachmentPath is a file or a URL.
            if (!string.IsNullOrEmpty(record.AttachmentFile))
            {
                salesJournal.IsAttachmentURL = false;
                salesJournal.AttachmentPath =record.AttachmentFile;
            }
            else if (!string.IsNullOrEmpty(record.AttachmentUrl))
            {
                salesJournal.IsAttachmentURL = true;
                salesJournal.AttachmentPath = record.AttachmentUrl;
            }
        }
    }
}
