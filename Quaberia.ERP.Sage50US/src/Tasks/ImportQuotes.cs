/*
 * Defines the "Import Quotes" workflow task. Its constructor sets the name and the default success
 * and fail XML file names. RunInternal copies the file settings and the customer, account-ID and
 * inventory options into a new ImportQuotesRuntime and returns the result of its Run.
 */
using System;

using Sage.Peachtree.API;
using Sage.Peachtree.API.CommonServices;

using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50US.Extensions;
using Quaberia.ERP.Sage50US.Lookups;
using Quaberia.ERP.Sage50US.Objects;

namespace Quaberia.ERP.Sage50US.Tasks
{
    [Task("Import Quotes", "Workflow")]
    [HelpLink("sage-50-us/import-quotes.html")]
    public class ImportQuotes : BaseImportSalesDocument
    {
        public ImportQuotes()
            : base()
        {
            Name = "Import Quotes";
            SuccessFile.Value = "sage_50_us_import_quotes_success.xml";
            FailFile.Value = "sage_50_us_import_quotes_fail.xml";
        }

        /// <summary>
        /// A fresh runtime is built for each run, so lookups and other runtime state never carry
        /// over from one run to the next.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            return new ImportQuotesRuntime()
            {
                InputFile = InputFile,
                SuccessFile = SuccessFile,
                FailFile = FailFile,
                PreventDuplicates = PreventDuplicates,
                AutoCreateCustomers = AutoCreateCustomers,
                AutoGenerateAccountId = AutoGenerateAccountId,
                MatchCustomersOn = MatchCustomersOn,
                AutoCreateInventoryItems = AutoCreateInventoryItems,
                UseItemGlAccount = UseItemGlAccount
            }.Run<ImportQuotes>(this, progress, log, input);
        }
    }
}
