using System;

using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Core.Progress;

namespace Quaberia.Tasks
{
    [Serializable]
    [System(SystemEnum.Other, SystemEnum.Quaberia)]
    [Task("Stop Repeater", TaskCategory.Workflow)]
    [HelpLink("quaberia-core/stop-repeater.html")]
    public class StopRepeaterTask : Core.Task
    {
        #region Properties

        /// <summary>
        /// The number of times this task can run before the repeater is stopped.
        /// This is used to limit a repeater to a maximum number of runs.
        /// </summary>
        [System.ComponentModel.Category("Task Settings")]
        [System.ComponentModel.DisplayName("Stop After")]
        [System.ComponentModel.Description("The number of times this task can run before the repeater is stopped. This is used to limit a repeater to a maximum number of runs.")]
        public int StopAfter { get; set; }

        #endregion

        /// <summary>
        /// Kept across runs of the same task instance so it can count iterations within one job.
        /// </summary>
        private int runCount;
        private int currentJobNumber;

        public StopRepeaterTask()
        {
            Name = "Stop Repeater";

            StopAfter = 1;
            runCount = 0;
            currentJobNumber = 0;
        }

        #region Methods

        protected override QuaberiaObject RunInternal(Core.Interfaces.IProgress progress, Core.Interfaces.ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            var output = new QuaberiaObject();

            //Check if it's the same job as last run loop
            if ((Parent.Reporting?.CurrentJobNumber ?? currentJobNumber) != currentJobNumber)
            {
                runCount = 0;
                currentJobNumber = Parent.Reporting.CurrentJobNumber;
            }

            //Increment the run count and check against the stop after setting
            runCount += 1;
            // StopAfter of 1 or less stops on the first run. With 3, runs 1 and 2 succeed and run
            // 3 returns Break.
            if (runCount >= StopAfter)
            {
                LastResult = ResultCode.Break;
                // Reset after stopping, so the same job can start a fresh count if the repeater
                // runs again.
                runCount = 0;
                return output;
            }

            //Return success
            LastResult = ResultCode.Success;
            return output;
        }

        #endregion
    }
}
