/*
 * Defines the Import Payments task. It sets the task name and the default success and fail file
 * names, and when run it passes its input, output and duplicate-prevention settings to an
 * ImportPaymentsRuntime, which does the import.
 */
using Quaberia.ERP.Sage50USV2023_0.Extensions;
using System;
using System.Xml.Serialization;
using Sage.Peachtree.API;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50USV2023_0.Lookups;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using Exception = System.Exception;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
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
            // The runtime does the work, and whatever its Run returns is passed back unchanged.
            var runtime = new ImportPaymentsRuntime()
            {
                InputFile = InputFile,
                SuccessFile = SuccessFile,
                FailFile = FailFile,
                PreventDuplicates = PreventDuplicates
            };
            return runtime.Run(this, progress, log, input);
        }
    }
}
