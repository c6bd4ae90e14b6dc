/*
 * Registers a workflow task that imports vendors, with default names for its success and fail
 * output files. Each run creates an ImportVendorsRuntime that gets this task's input, output and
 * account-ID generation settings, and returns that runtime's result.
 */
using Quaberia.ERP.Sage50US.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Sage = Sage.Peachtree.API;
using Quaberia.ERP.Sage50US.Extensions;
using Sage.Peachtree.API.Exceptions;
using Quaberia.ERP.Sage50US.Lookups;

namespace Quaberia.ERP.Sage50US.Tasks
{
    [Task("Import Vendors", "Workflow")]
    [HelpLink("sage-50-us/import-vendors.html")]
    public class ImportVendors : BaseImportCompany
    {
        public ImportVendors()
        {
            this.Name = "Import Vendors";
            this.SuccessFile.Value = "sage_50_us_import_vendors_success.xml";
            this.FailFile.Value = "sage_50_us_import_vendors_fail.xml";
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // A new runtime is built on every run, and this task is passed as its parent.
            return new ImportVendorsRuntime
            {
                InputFile = InputFile,
                SuccessFile = SuccessFile,
                FailFile = FailFile,
                AutoGenerateAccountIdSettings = AutoGenerateAccountIdSettings
            }.Run(this, progress, log, input);
        }
    }
}
