/*
 * Defines the Import Receipts workflow task, which sets its name and default success and fail file
 * names and, when run, passes its input file, output files and duplicate setting to a receipts
 * runtime, then returns that runtime's result.
 */
using System;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50USV2023_0;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using Sage.Peachtree.API;
using Quaberia.Core.Attributes;
using Quaberia.ERP.Sage50USV2023_0.Lookups;
using Sage.Peachtree.API.Exceptions;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    [Task("Import Receipts", "Workflow")]
    [HelpLink("sage-50-us/import-receipts.html")]
    public class ImportReceipts : BaseImportDocument
    {
        public ImportReceipts()
        {
            Name = "Import Receipts";
            SuccessFile.Value = "sage_50_us_import_receipts_success.xml";
            FailFile.Value = "sage_50_us_import_receipts_fail.xml";
        }

        protected override QuaberiaObject RunInternal(Core.Interfaces.IProgress progress, Core.Interfaces.ILog log, QuaberiaObject input)
        {
            // Only the file and duplicate settings are passed, so any other option has to be added
            // to this initializer to reach the runtime.
            var runtime = new ImportReceiptsRuntime()
            {
                InputFile = this.InputFile,
                SuccessFile = this.SuccessFile,
                FailFile = this.FailFile,
                PreventDuplicates = this.PreventDuplicates
            };

            return runtime.Run<ImportReceipts>(this, progress, log, input);
        }
    }
}
