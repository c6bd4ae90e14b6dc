/*
 * Sets the display name and default output file for a receipts export. It runs
 * ExportReceiptsRuntime with this task's output, type, filter and modified-date settings. Unlike
 * ExportReceiptsV2, which has the same name and file, it carries no Task attribute.
 */
using System;
using Sage.Peachtree.API;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50USV2023_0.Extensions;


namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    [HelpLink("sage-50-us/export-receipts.html")]
    public class ExportReceipts : BaseExportDocument
    {
        public ExportReceipts()
        {
            Name = "Export Receipts";
            OutputFile.Value = "sage_50_us_export_receipts.xml";
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            return new ExportReceiptsRuntime()
            {
                OutputFile = OutputFile,
                ExportType = ExportType,
                Filters = Filters,
                DateTimeModified = DateTimeModified
            }.Run<ExportReceipts>(this, progress, log, input);
        }
    }
}
