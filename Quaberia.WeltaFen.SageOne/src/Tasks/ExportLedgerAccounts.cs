/*
 * Exports a company's ledger accounts as a workflow task, reusing SageOneBaseModifiedExport and
 * supplying only the ledger_accounts resource name and the matching company list through two
 * overrides.
 */
using System;
using WeltaFen.SageOne.Api.Objects.LedgerAccount;

namespace WeltaFen.SageOne.Tasks
{
    [Serializable]
    [Quaberia.Core.Attributes.Task("Export Ledger Accounts", "Workflow")]
    [Quaberia.Core.Attributes.HelpLink("sage-business-cloud/export-ledger-accounts.html")]
    public class ExportLedgerAccounts : SageOneBaseModifiedExport<LedgerAccount>
    {
        public ExportLedgerAccounts()
            : base("ledger_accounts")
        {
            Name = "Export Ledger Accounts";
        }

        protected override System.Collections.Generic.List<LedgerAccount> GetCollection(Api.Objects.SageOneCompany company)
        {
            // Returns the company's ledger account list; the base class reads records through it.
            return company.ledger_accounts;
        }

        /// <summary>
        /// The same string is passed to the base constructor, so a rename has to change both
        /// places.
        /// </summary>
        protected override string GetResource()
        {
            return "ledger_accounts";
        }
    }
}
