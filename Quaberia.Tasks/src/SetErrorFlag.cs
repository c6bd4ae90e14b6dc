/*
 * Sets ErrorFlag on the active workflow, when there is one, and reports Success. The output is an
 * empty object.
 */
#region Imports

using System;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

#endregion

namespace Quaberia.Tasks
{
    /// <summary>
    /// Sets the error flag on the active workflow.
    /// </summary>
    [Serializable]
    [System("Other", "Quaberia")]
    [Task("Set Error Flag", "Workflow")]
    [HelpLink("quaberia-core/set-error-flag.html")]
    public class SetErrorFlag : Task
    {
        /// <summary>
        /// Task Constructor.
        /// </summary>
        public SetErrorFlag()
        {
            Name = "Set Error Flag";
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject result = new QuaberiaObject();
            // Setting Unknown first keeps LastResult from carrying over from an earlier run before
            // the outcome is known.
            LastResult = ResultCode.Unknown;
            try
            {
                // With no active workflow there is nothing to flag, yet the task still reports
                // Success.
                if (RunTime.ActiveWorkflow != null)
                {
                    RunTime.ActiveWorkflow.ErrorFlag = true;
                }

                LastResult = ResultCode.Success;
            }
            catch (Exception e)
            {
                log.Error(e);
                LastResult = ResultCode.Fail;
            }

            progress.Complete();
            return result;
        }
    }
}
