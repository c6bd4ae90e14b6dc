/*
 * Ends the current workflow run by cancelling its progress and reporting Cancelled. The output is
 * an empty object.
 */
#region Imports

using System;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

#endregion

namespace Quaberia.Tasks
{
    [Serializable]
    [System("Other", "Quaberia")]
    [Task("Stop Workflow", "Workflow")]
    [HelpLink("quaberia-core/stop-workflow.html")]
    public class StopWorkflow : Task
    {
        /// <summary>
        /// Task Constructor.
        /// </summary>
        public StopWorkflow()
            : base()
        {
            Name = "Stop Workflow";
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // Progress is set to 0 here but never marked complete.
            progress.Update(0);
            QuaberiaObject result = new QuaberiaObject();
            log.Debug("Stopping workflow called by Task explicitly");
            // There is no progress.Complete call. Cancel ends the run, and Cancelled is reported
            // instead of Success.
            progress.Cancel();
            // Setting Cancelled after the Cancel call makes the task's own result match the
            // cancellation.
            LastResult = ResultCode.Cancelled;
            return result;
        }
    }
}
