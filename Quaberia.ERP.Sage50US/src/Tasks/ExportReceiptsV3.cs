/*
 * Holds the settings for exporting receipts through the Sage COM interface. Running the task
 * copies OutputFile, ExportType and Filters to a new ExportReceiptsV3Runtime and returns that
 * runtime's result.
 */
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50US.Objects;
using Quaberia.ERP.Sage50US.Objects.COM;
using System.Collections.Generic;
using System.ComponentModel;

namespace Quaberia.ERP.Sage50US.Tasks
{
    [HelpLink("sage-50-us/export-receipts.html")]
    public class ExportReceiptsV3 : BaseComExport<PAWReceiptFilterFieldEnum>
    {
        [TypeConverter(typeof(ComExportFilterListConverter<PAWReceiptFilterFieldEnum>))]
        public override List<ComExportFilter<PAWReceiptFilterFieldEnum>> Filters { get; set; }
        public ExportReceiptsV3()
        {
            this.Name = "Export Receipts";
            // Default file name, kept unless OutputFile is changed.
            OutputFile.Value = @"sage_50_us_export_receipts.xml";
        }
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // A fresh runtime is built on each run, so no state carries over between runs.
            var runtime = new ExportReceiptsV3Runtime();
            runtime.OutputFile = this.OutputFile;
            runtime.ExportType = this.ExportType;
            runtime.Filters = this.Filters;

            return runtime.Run(this, progress, log, input);
        }
    }
}
