/*
 * Registers a workflow task for exporting purchase allocation sessions, passing
 * "purchase_allocation_sessions" to the base export task.
 */
using System;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Attributes;

namespace WeltaFen.Sage200V12
{
    [Serializable]
    [Task("Export Purchase Allocation Sessions", "Workflow")]
    [Quaberia.Core.Attributes.HelpLink("sage-200/export-purchase-allocation-sessions.html")]
    public class ExportPurchaseAllocationSessions : BaseSdkExportTask
    {
        public ExportPurchaseAllocationSessions() : base("purchase_allocation_sessions")
        {
            Name = "Export Purchase Allocation Sessions";
        }

        /// <summary>
        /// Each call builds a new runtime, hands it this task with progress, log and input, and
        /// returns its result.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            return new ExportPurchaseAllocationSessionsRuntime().Run(this, progress, log, input);
        }
    }
}
