/*
 * Defines the "Import Vendors" workflow task with default success and fail file names. Each run
 * hands the task's input, output and ID-generation settings to a new ImportVendorsRuntime and
 * returns that runtime's result.
 */
using System;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50USV2023_0.Tasks;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    [Task("Import Vendors", "Workflow"), HelpLink("sage-50-us/import-vendors.html")]
    public class ImportVendors : BaseImportCompany
    {
        public ImportVendors()
        {
            Name = "Import Vendors";
            SuccessFile.Value = "sage_50_us_import_vendors_success.xml";
            FailFile.Value = "sage_50_us_import_vendors_fail.xml";
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // A fresh runtime per run keeps lookups and connection state from carrying over
            // between runs.
            var runtime = new ImportVendorsRuntime()
            {
                InputFile = this.InputFile,
                SuccessFile = this.SuccessFile,
                FailFile = this.FailFile,
                AutoGenerateAccountIdSettings = AutoGenerateAccountIdSettings
            };
            
            return runtime.Run(this, progress, log, input);
        }
    }
}
