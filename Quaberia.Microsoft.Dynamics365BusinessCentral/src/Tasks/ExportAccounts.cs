/*
 * Exports general ledger accounts, optionally with each account's trial balance expanded inline.
 */
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tasks
{
    [Task("Export Accounts", "Workflow")]
    [HelpLink("https://docs.example/workflow/documentation/dynamics-365-business-central/export-accounts.html")]
    public class ExportAccounts : BaseExportTask<Account>
    {
        [Category("Export Settings")]
        [DisplayName("Export Trial Balances")]
        [Description("Set to true to include trial balances in the export")]
        public bool ExportTrialBalances { get; set; }

        public ExportAccounts() : base("accounts")
        {
            Name = "Export Accounts";
            ExportTrialBalances = false;
        }

        protected override IGettableApi<Account> GetApi()
        {
            return Client.Accounts;
        }

        /// <summary>
        /// With the switch off, no expand is added and accounts come back without trial balance
        /// data.
        /// </summary>
        protected override void AddParameters(ODataParameters parameters)
        {
            if (ExportTrialBalances)
                parameters.Expand.Add("trialBalance");
        }
    }
}
