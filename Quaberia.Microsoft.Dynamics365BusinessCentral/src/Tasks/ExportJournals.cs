/*
 * Exports journals with their lines always expanded, and optionally the account. Each line that
 * has an Id gets an external id stamped on it from the parent's Id.
 */
using System.ComponentModel;
using Quaberia.Core.Attributes;
using static Quaberia.Core.RunTime;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tasks
{
    [Task("Export Journals", "Workflow")]
    [HelpLink("https://docs.example/workflow/documentation/dynamics-365-business-central/export-journals.html")]
    public class ExportJournals : BaseExportTask<Journal>
    {
        [Category("Export Settings")]
        [DisplayName("Export Accounts")]
        [Description("Set to true to include accounts in the export")]
        public bool ExportAccounts { get; set; }

        public ExportJournals() : base("journals")
        {
            Name = "Export Journals";
            ExportAccounts = false;
        }

        protected override IGettableApi<Journal> GetApi()
        {
            return Client.Journals;
        }

        /// <summary>
        /// journalLines is added unconditionally because ProcessRecord iterates JournalLines on
        /// every record.
        /// </summary>
        protected override void AddParameters(ODataParameters parameters)
        {
            parameters.Expand.Add("journalLines");

            if (ExportAccounts)
                parameters.Expand.Add("account");
        }

        /// <summary>
        /// Lines with a null or empty Id keep whatever ExternalId they had. Each stamped value is
        /// derived from the line, its Id and Parent.Id.
        /// </summary>
        protected override void ProcessRecord(Journal record)
        {
            foreach (var line in record.JournalLines)
                if (!string.IsNullOrEmpty(line.Id))
                    line.ExternalId = Truth.GetExternalId(line, line.Id, Parent.Id);
        }
    }
}
