/*
 * Workflow task that imports payments into Sage 50 (US) by configuring an ImportPaymentsRuntime
 * with its input, success and fail files and duplicate setting, then running it.
 */
using System;
using Sage.Peachtree.API;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50US.Extensions;
using Quaberia.ERP.Sage50US.Lookups;
using Quaberia.ERP.Sage50US.Objects;

namespace Quaberia.ERP.Sage50US.Tasks
{
    public class ImportPayments : BaseImportDocument
    {
        public ImportPayments()
        {
            Name = "Import Payments";
            SuccessFile.Value = "sage_50_us_import_payments_success.xml";
            FailFile.Value = "sage_50_us_import_payments_fail.xml";
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // Each run builds a new runtime, passing this task as owner along with the progress,
            // log and input it received.
            return new ImportPaymentsRuntime
            {
                InputFile = InputFile,
                SuccessFile = SuccessFile,
                FailFile = FailFile,
                PreventDuplicates = PreventDuplicates
            }.Run<ImportPayments>(this, progress, log, input);
        }
    }
}
