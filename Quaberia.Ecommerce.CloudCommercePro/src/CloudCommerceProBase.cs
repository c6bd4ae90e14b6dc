using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Linq;
using System.Xml.Serialization;
using System.Xml.XPath;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Common.Serialization;
using System.ServiceModel;

using AutoMapper;
using Quaberia.Ecommerce.CloudCommercePro.Helpers;
using Quaberia.Ecommerce.CloudCommercePro.Interfaces;
using Quaberia.Ecommerce.CloudCommercePro.Objects;

namespace Quaberia.Ecommerce.CloudCommercePro
{
    /// <summary>
    /// Base for every Cloud Commerce Pro task: resolves the selected connection, checks its
    /// credentials, then hands over to RunCloudCommerceProInternal and maps the outcome to a
    /// ResultCode.
    /// </summary>
    [SystemAttribute("Ecommerce", "Cloud Commerce Pro")]
    public abstract class CloudCommerceProBase : Task, ILicense, IConvertableConnectionTask<CloudCommerceProConnection>
    {
        #region Task Settings

        #region Connection Settings

        /// <summary>
        /// The connection to use when communicating with Cloud Commerce Pro
        /// </summary>
        [System.ComponentModel.Category("Connection Settings")]
        [System.ComponentModel.DisplayName("Connection")]
        [System.ComponentModel.Description("The connection to use when utilising this connector.")]
        [System.ComponentModel.Editor(typeof(ConnectionTypeEditor<CloudCommerceProConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<CloudCommerceProConnection> ConnectionPointer { get; set; }

        #endregion

        #endregion

        #region Task Members

        protected CloudCommerceProConnection CloudCommerceProConnection;

        protected ILog Log;
        protected IProgress Progress;

        #endregion

        #region Task Implementation

        public CloudCommerceProBase()
        {
            // Starts with an empty pointer so the settings editor always has an object to fill in.
            ConnectionPointer = new ConnectionPointer<CloudCommerceProConnection>();
        }

        /// <summary>
        /// Runs only after TestConnection has succeeded, so derived tasks can rely on
        /// CloudCommerceProConnection being set and its credentials accepted.
        /// </summary>
        protected abstract void RunCloudCommerceProInternal();

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // Kept on the instance so the abstract run method and helpers can log and report
            // progress without taking parameters.
            Log = log;
            Progress = progress;

            try
            {
                CloudCommerceProConnection = ConnectionPointer.GetConnection(Parent.ConnectionService);

                if (CloudCommerceProConnection != null)
                {
                    // Check can connect.
                    string errorMsg;
                    bool isConnected = CloudCommerceProConnection.TestConnection(out errorMsg);
                    if (isConnected)
                    {
                        // Success is set before the run, so a Cancelled set by the task is kept;
                        // any exception inside it falls to the catch blocks below.
                        LastResult = ResultCode.Success;
                        RunCloudCommerceProInternal();
                    }
                    else
                    {
                        Log.Error(errorMsg);
                        // Missing or rejected credentials fail the task.
                        LastResult = ResultCode.Fail;
                    }
                }
                else
                {
                    // Logged on the parent because no connection exists yet to tie the message to.
                    Parent.Log.Error(string.Format("No connection to {0} has been selected in the task settings.", "Cloud Commerce Pro"));
                    LastResult = ResultCode.Fail;
                }
            }
            catch (ConnectionException ce)
            {
                log.Error(ce);
                // Connection failures also send an email report, unlike other errors.
                EmailReportHelper.SendConnectionFailureReport(ce, Parent, log);
                LastResult = ResultCode.Fail;
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                // Other errors fail the task too.
                LastResult = ResultCode.Fail;
            }
            // Runs on every outcome, after LastResult is set, so overrides can check whether the
            // run succeeded.
            PostTaskProcessing();

            return ((ResultCode)LastResult).ToString();
        }

        #endregion

        #region Virtual Methods

        protected virtual void PostTaskProcessing()
        {
        }

        #endregion

        #region Tidy Up

        /// <summary>
        /// True only when this task is the last enabled Cloud Commerce Pro task with debug logging
        /// in the workflow. If this task is disabled or lacks debug logging it is not in the list,
        /// and the result is false.
        /// </summary>
        private bool TimeToTidy()
        {
            // Return all tasks in the Workflow
            List<Quaberia.Core.Task> tasks = Quaberia.Core.RunTime.ActiveWorkflow.Tasks
                .Where(t =>
                    t.GetType().FullName.Contains("CloudCommercePro") && //Tidy up only intended for tasks with Cloud Commerce Pro name space
                    t.Enabled && //Tidy up will only occur if one Cloud Commerce Pro task is enabled
                    t.DebugLoggingEnabled // Tidy up will only occur if one Cloud Commerce Pro task has debug logging enabled
                )
                .ToList();

            if (tasks != null && tasks.Count > 0)
            {
                // We're going to do a Till day test to see if this task is the last Cloud Commerce Pro Task in the Workflow
                List<Quaberia.Core.Task> cloudCommerceProTasks = tasks
                    .Where(t => t.Id == this.Id)
                    .ToList();

                if (cloudCommerceProTasks != null && cloudCommerceProTasks.Count > 0)
                {
                    Quaberia.Core.Task currentTask = cloudCommerceProTasks.First();

                    if (currentTask != null)
                    {
                        // Example: with three matching tasks and this one at index 2, the next
                        // index is 3, which equals the count, so it returns true.
                        int nextTaskIndex = tasks.IndexOf(currentTask) + 1;

                        return (nextTaskIndex == tasks.Count);
                    }
                }
            }

            return false;
        }

        #endregion
    }
}
