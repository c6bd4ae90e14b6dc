/*
 * Runs another workflow from a file inside the current run and passes on that workflow's last
 * output and result. The caller's active workflow is saved before the run and put back in the
 * finally block. This lets later tasks in the calling workflow see their own workflow again, even
 * when the child run throws.
 */
#region Imports

using System;
using System.ComponentModel;
using System.IO;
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
    /// Runs another workflow and returns its output.
    /// </summary>
    [Serializable]
    [System("Other", "Quaberia")]
    [Task("Start Workflow", "Workflow")]
    [HelpLink("quaberia-core/start-workflow.html")]
    public class StartWorkflow : Task
    {
        /// <summary>
        /// The file containing the records you wish to process.
        /// </summary>
        [Category("File Settings"), DisplayName("Input File"), Description("The file containing the records you wish to process.")]
        public QuaberiaObject WorkflowFile { get; set; }

        /// <summary>
        /// When true, the task reports Fail after the child run, whatever the child's own result
        /// was.
        /// </summary>
        public bool StopWorkflow { get; set; }

        /// <summary>
        /// Task Constructor.
        /// </summary>
        public StartWorkflow()
            : base()
        {
            Name = "Start Workflow";
            WorkflowFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
        }

        #region Overrides

        /// <summary>
        /// Performs the task.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            var result = new QuaberiaObject();

            Workflow previousWorkflow = null;

            try
            {
                previousWorkflow = RunTime.ActiveWorkflow;

                log.Debug("Starting workflow");

                RunTime.RunWorkflow(WorkflowFile, progress, log);

                // Output and result are read from RunTime.ActiveWorkflow after RunWorkflow
                // returns, meaning whichever workflow that run left active, and this happens
                // before the restore below.
                result = RunTime.ActiveWorkflow.LastOutput;

                LastResult = RunTime.ActiveWorkflow.LastResult;

                if (StopWorkflow)
                {
                    LastResult = ResultCode.Fail;
                }
      
            }
            catch (Exception e)
            {
                log.Error(e);
                LastResult = ResultCode.Fail;
            }
            finally
            {
                // If no workflow was active when this task started, nothing is restored.
                if (previousWorkflow != null)
                {
                    RunTime.ActiveWorkflow = previousWorkflow;
                    previousWorkflow = null;
                }
            }            

            progress.Complete();
            return result;
        }

        #endregion
    }
}
