/*
 * Runs a list of nested tasks once for each enabled pair of connections. For each pair, both
 * connections are fetched (and connected if persistent), published on ActiveWorkflow as the
 * primary and secondary context connections, and the pair's stored managed setting values are
 * pushed into the nested tasks before the run and read back afterwards. A finally block releases
 * both connections and clears the context after every pair that reached the run. The loop ends
 * early on cancellation, on a Break result from a nested task, or on a failure when BreakOnFailure
 * is set, and per-pair outcomes are tallied in OutCount and ErrorCount.
 */
using System;
using System.Linq;
using System.Drawing.Design;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Progress;
using static Quaberia.Core.RunTime;
using Quaberia.Core.Serializers;

using Quaberia.Tasks.Helpers;
using Quaberia.Tasks.Objects;
using Quaberia.Tasks.Editors;

using ResultCodeExtensions = Quaberia.Core.Extensions.ResultCodeExtensions;

namespace Quaberia.Tasks
{
    [Serializable]
    [System(SystemEnum.Other, SystemEnum.Quaberia)]
    public class ConnectionPairRepeater : Core.Task, Core.Interfaces.IRepeater, Core.Interfaces.ILicense
    {
        #region Properties

        /// <summary>
        /// The general configurable settings for the task.
        /// </summary>
        [Category("Connection Settings")]
        [DisplayName("Connection Pairs")]
        [Description("Select the pairs of connections the task should loop through.")]
        [Editor(typeof(ConnectionPairRepeaterSettingsTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ConnectionPairRepeaterSettings Settings
        {
            get;
            set;
        }

        /// <summary>
        /// The nested tasks are written as "Task" elements through TaskSerializer and are hidden
        /// from the property grid.
        /// </summary>
        [XmlArrayItem("Task", Type = typeof(TaskSerializer))]
        [Browsable(false)]
        public List<Core.Task> Tasks { get; set; }

        #endregion

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ConnectionPairRepeater()
        {
            Name = "Connection Pair Repeater";
            Settings = new ConnectionPairRepeaterSettings();
            Tasks = new List<Core.Task>();
        }

        #region Methods

        /// <summary>
        /// Runs the task.
        /// </summary>
        /// <param name="progress">The task progress.</param>
        /// <param name="log">A log object to keep a record of the task contents.</param>
        /// <param name="input">The object to be passed into the next task.</param>
        /// <returns>A QuaberiaObject.</returns>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            var output = new QuaberiaObject();
            var paired = false;
            // If every pair is skipped because a connection is missing, the result stays Success
            // and only ErrorCount records the skips.
            LastResult = ResultCode.Success;

            try
            {
                // Only enabled pairs are counted and run, in list order; the position logged for a
                // skipped pair is its place in this filtered list.
                var connectionPairs = Settings.ConnectionPairs.Where(cp => cp.Enabled).ToList();
                log.Debug(string.Format("Repeating tasks for {0} connection pairs", connectionPairs.Count), LogLevelEnum.Task);

                InCount = connectionPairs.Count;
                // Kept as a float so the progress division below is not integer division.
                var totalNumber = (float)InCount;
                var itemNumber = 0;

                if (totalNumber > 0)
                {
                    for (var i = 0; i < connectionPairs.Count; i++)
                    {
                        var connectionPair = connectionPairs[i];
                        // Set again for each pair, so every nested run starts with this repeater's
                        // debug logging setting.
                        log.TaskDebugLoggingEnabled = DebugLoggingEnabled;

                        //Check if the task has been cancelled
                        if (progress.Cancelled)
                        {
                            log.Debug("Task cancelled.", LogLevelEnum.Task);
                            LastResult = ResultCode.Cancelled;
                            break;
                        }

                        // GetConnection returns null both when the connection does not exist and
                        // when a persistent one fails to connect.
                        var primaryConnection = GetConnection(connectionPair.PrimaryConnectionId);
                        var secondaryConnection = GetConnection(connectionPair.SecondaryConnectionId);
                        
                        // A skipped pair never enters the try below, so its cleanup block does not
                        // run and progress does not advance.
                        if (primaryConnection == null || secondaryConnection == null)
                        {
                            log.Error(string.Format("Skipping the connection pair at position {0}. One of the connections either doesn't exist, or the connection failed.", i + 1));
                            ErrorCount += 1;
                            continue;
                        }

                        try
                        {
                            // The pair is visible to the nested tasks only through these context
                            // connections, which the finally block clears after the run.
                            ActiveWorkflow.PrimaryContextConnection = primaryConnection;
                            ActiveWorkflow.SecondaryContextConnection = secondaryConnection;

                            //Set the values of the managed settings.
                            foreach (var managedSettingValue in connectionPair.ManagedSettingValues.Where(mv => mv.TaskHashCode == HashCodeHelper.CalculateHashCode(this.Tasks)))
                            {
                                ManagedSettingsHelper.SetValue(managedSettingValue, this.Tasks, Parent.Variables, managedSettingValue.Value);
                            }

                            log.Info(string.Format("Running tasks with the '{0}' and '{1}' connections", primaryConnection.Title, secondaryConnection.Title));
                            LastResult = Tasks.Run(Parent, progress, log, Parent.PreviousOutput);

                            //Get the values of the managed settings and put them back into the settings variable
                            foreach (var managedSetting in connectionPair.ManagedSettingValues.Where(mv => mv.TaskHashCode == HashCodeHelper.CalculateHashCode(this.Tasks)))
                            {
                                // Values are read back after the run, so whatever the nested tasks
                                // changed is stored on this pair and applied again on its next
                                // run.
                                managedSetting.Value = ManagedSettingsHelper.GetValue(managedSetting, this.Tasks, Parent.Variables);
                            }

                            // A Break from a sub-task, such as StopRepeaterTask, ends the loop as
                            // a success; that pair is counted in neither OutCount nor ErrorCount
                            // and progress is not updated.
                            if (LastResult == ResultCode.Break)
                            {
                                log.Debug("Stop repeater called explicitly by a sub-task.", LogLevelEnum.Task);
                                LastResult = ResultCode.Success;
                                break;
                            }

                            if (LastResult.Success())
                            {
                                OutCount += 1;
                            }
                            else
                            {
                                ErrorCount += 1;
                                // With BreakOnFailure set, the loop stops after the first failed
                                // pair and LastResult keeps that failure.
                                if (BreakOnFailure)
                                {
                                    break;
                                }
                            }

                            //Update the progress
                            progress.Update(Convert.ToInt32(itemNumber++ / totalNumber * 100));
                        }
                        finally
                        {
                            //Close the disposable connections
                            var primaryDisposable = primaryConnection as Core.Connections.IDisposableConnection;
                            // Runs on break and exception too: a disposable connection is
                            // disposed, otherwise a persistent one is closed through the shared
                            // service.
                            if (!paired && primaryDisposable != null)
                            {
                                primaryDisposable.Dispose();
                            }
                            else if (primaryConnection is Core.Connections.PersistentConnection)
                            {
                                PersistentConnectionService.Instance.CloseOpenConnection(primaryConnection.Id, log);
                            }

                            var secondaryDisposable = secondaryConnection as Core.Connections.IDisposableConnection;
                            if (!paired && secondaryDisposable != null)
                            {
                                secondaryDisposable.Dispose();
                            }
                            else if (secondaryConnection is Core.Connections.PersistentConnection)
                            {
                                PersistentConnectionService.Instance.CloseOpenConnection(secondaryConnection.Id, log);
                            }

                            ActiveWorkflow.PrimaryContextConnection = null;
                            ActiveWorkflow.SecondaryContextConnection = null;

                            GC.Collect();
                        }
                    }

                    ActiveWorkflow.Object = null;

                    // A nested result of Unknown is reported as success once the loop finishes.
                    if (LastResult == ResultCode.Unknown)
                    {
                        LastResult = ResultCode.Success;
                    }
                }

                else
                {
                    // No enabled pairs means nothing ran, reported as SuccessNoData rather than
                    // Success.
                    LastResult = ResultCode.SuccessNoData;
                }
            }
            catch (Exception oEx)
            {
                log.Error(oEx);
                LastResult = ResultCode.Fail;
            }

            progress.Complete();

            // Always a new empty object; the outcome is carried by LastResult and the counters.
            return output;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Looks the connection up by id and connects it when it is persistent, returning null if
        /// it is missing or the connect call fails.
        /// </summary>
        private Core.Connections.Connection GetConnection(Guid connectionId)
        {
            var connection = Parent.ConnectionService.GetConnection(connectionId);
            var persistentConnection = connection as Core.Connections.PersistentConnection;
            if (persistentConnection != null && !persistentConnection.Connect(Core.Connections.PersistentConnectionService.Instance, Parent.Log))
            {
                return null;
            }

            return connection;
        }

        #endregion
    }
}
