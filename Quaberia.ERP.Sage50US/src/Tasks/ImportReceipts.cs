/*
 * Registers the receipts import as a workflow task with default success and failure file names,
 * and on each run passes its input, output and duplicate settings to a new ImportReceiptsRuntime,
 * which does the import work.
 */
using System;
using System.Threading.Tasks;

using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50US;
using Quaberia.ERP.Sage50US.Objects;

namespace Quaberia.ERP.Sage50US.Tasks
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

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // A fresh runtime per run means no lookup state carries over between runs.
            return new ImportReceiptsRuntime()
            {
                InputFile = InputFile,
                SuccessFile = SuccessFile,
                FailFile = FailFile,
                PreventDuplicates = PreventDuplicates
            }.Run<ImportReceipts>(this, progress, log, input);
        }
    }
}
