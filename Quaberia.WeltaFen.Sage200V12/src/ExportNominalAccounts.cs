/*
 * Registers the Sage 200 nominal accounts export as a workflow task, passing "nominal_accounts" to
 * the base task. Each run creates an ExportNominalAccountsRuntime and returns the result of
 * running it with this task, progress, log and input.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V12
{
    [Serializable]
    [Task("Export Nominal Accounts", "Workflow")]
    [HelpLink("sage-200/export-nominal-accounts.html")]
    public class ExportNominalAccounts : BaseSdkExportTask
    {
        public ExportNominalAccounts() : base("nominal_accounts")
        {
            Name = "Export Nominal Accounts";
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            return new ExportNominalAccountsRuntime().Run<ExportNominalAccounts>(this, progress, log, input);
        }
    }
}
