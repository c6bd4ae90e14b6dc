using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50USV2023_0.Extensions;
using Quaberia.ERP.Sage50USV2023_0.Lookups;
using Quaberia.ERP.Sage50USV2023_0.Objects;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    /// <summary>
    /// Export purchase invoices from Sage to XML.
    /// </summary>
    [Task("Export Purchase Invoices", "Workflow")]
    [HelpLink("sage-50-us/export-purchase-invoices.html")]
    public class ExportPurchaseInvoices : BaseExportPurchaseDocument
    {
        #region Public methods

        /// <summary>
        /// Initializes a new instance of the ExportPurchaseInvoices class.
        /// </summary>
        public ExportPurchaseInvoices() : base()
        {
            // Name and default output file are shown to users and used when no other file is set.
            Name = "Export Purchase Invoices";

            OutputFile.Value = "sage_50_us_export_purchase_invoices.xml";
        }

        /// <summary>
        /// Overrides implementation of base RunInternal to call export specific code
        /// </summary>
        /// <param name="progress"> IProgress object for the UI</param>
        /// <param name="log"> ILog object for the UI</param>
        /// <param name="input"> QuaberiaObject if it is chained to a task</param>
        /// <returns>Returns a list of the exported Purchase Invoice objects</returns>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // Settings are copied onto the runtime so the run uses fixed values; DateTimeModified
            // lets it limit the export by modification time.
            var runtime = new ExportPurchaseInvoicesRuntime
            {
                OutputFile = OutputFile,
                ExportType = ExportType,
                Filters = Filters,
                DateTimeModified = DateTimeModified
            };
            return runtime.Run(this, progress, log, input);
        }

        #endregion Public methods
    }
}
