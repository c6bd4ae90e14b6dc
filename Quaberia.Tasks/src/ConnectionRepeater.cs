/*
 * Runs a list of nested tasks once for each connection in a set picked either by hand or by
 * connection type. GetConnections resolves the ids to connections and drops ids that no longer
 * resolve; the run loop then connects persistent connections, publishes each one as the primary
 * context connection on ActiveWorkflow, and runs the nested tasks. A finally block releases the
 * connection and clears the context after each one, including one that failed to connect. The loop
 * ends early on cancellation, on a Break result, or on a failure when BreakOnFailure is set, with
 * per-connection outcomes tallied in OutCount and ErrorCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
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

using Quaberia.Tasks.Editors;
using Quaberia.Tasks.Objects;
using ResultCodeExtensions = Quaberia.Core.Extensions.ResultCodeExtensions;

namespace Quaberia.Tasks
{
    [Serializable]
    [System(SystemEnum.Other, SystemEnum.Quaberia)]
    public class ConnectionRepeater : Core.Task, Core.Interfaces.IRepeater, Core.Interfaces.ILicense
    {
        #region Properties

        /// <summary>
        /// The general configurable settings for the task.
        /// </summary>
        [Category("Connection Settings")]
        [DisplayName("Connections")]
        [Description("Select the connections the task should loop through.")]
        [Editor(typeof(ConnectionRepeaterSettingsTypeEditor), typeof(UITypeEditor))]
        public ConnectionRepeaterSettings ConnectionSettings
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
        public ConnectionRepeater()
        {
            Name = "Connection Repeater";
            ConnectionSettings = new ConnectionRepeaterSettings();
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
            // Starts as Success so that a run in which every connection fails to connect still
            // ends as Success, with the failures counted only in ErrorCount.
            LastResult = ResultCode.Success;

            try
            {
                // Ids that no longer resolve are already dropped here, so InCount counts only
                // existing connections.
                var connections = GetConnections();
                log.Debug(string.Format("Repeating tasks for {0} connections", connections.Count), LogLevelEnum.Task);

                InCount = connections.Count;
                var totalNumber = (float)InCount;
                var itemNumber = 0;

                if (totalNumber > 0)
                {
                    foreach (var connection in connections)
                    {
                        // Decided for each connection, so a manual list may mix kinds.
                        var isPersistent = connection is PersistentConnection;
                        //Check if the task has been cancelled
                        if (progress.Cancelled)
                        {
                            log.Debug("Task cancelled.", LogLevelEnum.Task);
                            LastResult = ResultCode.Cancelled;
                            break;
                        }

                        try
                        {
                            // Set again for each connection, so each nested run starts with this
                            // repeater's debug logging setting.
                            log.TaskDebugLoggingEnabled = DebugLoggingEnabled;

                            //Connect the connection only if it's persistent and not already connected
                            if (isPersistent && !((PersistentConnection) connection).Connect(PersistentConnectionService.Instance, log))
                            {
                                log.Error(string.Format("Skipping the '{0}' connection, unable to connect", connection.Title));
                                ErrorCount++;
                                continue;
                            }

                            // The nested tasks reach the current connection only through this
                            // context slot, which the finally block clears.
                            ActiveWorkflow.PrimaryContextConnection = connection;

                            log.Info(string.Format("Running tasks with the '{0}' connection", connection.Title));
                            LastResult = Tasks.Run(Parent, progress, log, Parent.PreviousOutput);

                            // A Break from a sub-task ends the loop as a success; that connection
                            // is counted in neither OutCount nor ErrorCount.
                            if (LastResult == ResultCode.Break)
                            {
                                log.Debug("Stop repeater called explicitly by a sub-task.", LogLevelEnum.Task);
                                LastResult = ResultCode.Success;
                                break;
                            }

                            if (LastResult.Success())
                            {
                                OutCount++;
                            }
                            else
                            {
                                ErrorCount++;
                                // With BreakOnFailure set, the loop stops after the first failed
                                // connection and LastResult keeps that failure.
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
                            var disposableConnection = connection as IDisposableConnection;
                            // Non-persistent connections are disposed when they support it,
                            // persistent ones are closed through the shared service, and any other
                            // kind is left as it is.
                            if (!isPersistent && disposableConnection != null)
                            {
                                disposableConnection.Dispose();
                            }
                            else if (isPersistent)
                            {
                                PersistentConnectionService.Instance.CloseOpenConnection(connection.Id, log);
                            }

                            ActiveWorkflow.PrimaryContextConnection = null;

                            GC.Collect();
                        }
                    }

                    ActiveWorkflow.Object = null;

                    // Unknown from the last nested run is reported as success.
                    if (LastResult == ResultCode.Unknown)
                    {
                        LastResult = ResultCode.Success;
                    }
                }

                else
                {
                    // An empty selection means nothing ran, reported as SuccessNoData rather than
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

        private List<Core.Connections.Connection> GetConnections()
        {
            var connections = new List<Connection>();
            List<Guid> connectionIds;
            // Manual selection uses the stored ids; any other selection type asks the connection
            // service for every id of the configured connection type.
            if (ConnectionSettings.SelectionType == SelectionTypeEnum.Manual)
            {
                connectionIds = ConnectionSettings.SelectedConnections;
            }
            else
            {
                var connectionType = ConnectionTypeCache.Instance.GetTypeByFullName(ConnectionSettings.ConnectionTypeName);
                connectionIds = Parent.ConnectionService.GetConnectionIdsByType(connectionType);
            }

            // The index advances only when an id is kept, because RemoveAt shifts later ids down:
            // for [A, B, C] with B missing, A is kept at 0, B is removed at 1, C moves to 1 and is
            // kept, and the loop ends at 2.
            for (var i = 0; i < connectionIds.Count;)
            {
                var connectionId = connectionIds[i];
                var connection = Parent.ConnectionService.GetConnection(connectionId);
                if (connection == null)
                {
                    connectionIds.RemoveAt(i);
                    Parent.Log.Debug(string.Format("The connection with ID {0} no longer exists, and was removed from the from the connections list.", connectionId), LogLevelEnum.Task);
                    continue;
                }

                connections.Add(connection);
                i++;
            }

            return connections;
        }

        #endregion
    }
}
