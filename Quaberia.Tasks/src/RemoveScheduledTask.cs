/*
 * Deletes the scheduled task named by TaskName through a ScheduledTasks object that is created and
 * disposed within the run. The task reports Success if DeleteTask returns and Fail if anything
 * throws, and the output is always an empty object.
 */
#region Imports

using System;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using System.Xml.Serialization;
using Quaberia.Tasks.Objects;
using Quaberia.Core;

#endregion

namespace Quaberia.Tasks
{
    /// <summary>
    /// Deletes a scheduled task.
    /// </summary>
    [Serializable]
    public class RemoveScheduledTask : Quaberia.Core.Task
    {
        /// <summary>
        /// No constructor sets this, so it stays null until configured.
        /// </summary>
        public string TaskName { get; set; }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject result = new QuaberiaObject();

            try
            {
                var scheduledTask = new ScheduledTasks();
                scheduledTask.DeleteTask(TaskName);
                scheduledTask.Dispose();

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
