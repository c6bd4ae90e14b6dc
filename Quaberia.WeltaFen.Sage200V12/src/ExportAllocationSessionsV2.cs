using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V12
{
    /// <summary>
    /// Exports sales allocation sessions; the work is done by ExportAllocationSessionsV2Runtime.
    /// </summary>
    [System.Serializable]
    [Task("Export Sales Allocation Sessions", "Workflow")]
    [HelpLink("sage-200/export-allocations.html")]
    public class ExportAllocationSessionsV2 : BaseSdkExportTask
    {
        public ExportAllocationSessionsV2() : base("saes_allocation_sessions")
        {
            Name = "Export Sales Allocation Sessions";
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            return new ExportAllocationSessionsV2Runtime().Run<ExportAllocationSessionsV2>(this, progress, log, input);
        }
    }
}
