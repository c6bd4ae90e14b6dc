/*
 * Runs one task against Sage 50 US. Run checks that the connector assemblies are installed, then
 * copies the connection pointer, parent workflow and data directory from the task. It then
 * connects, calls InitialiseTask and runs the derived RunSageInternal. After a success, a failed
 * connect or a caught exception, Run copies LastResult and the three counters back to the task.
 * Derived runtimes override Connect to build their lookups once Connection exists.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;
using Quaberia.Core.Connections;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using Sage50USConnection = Quaberia.ERP.Sage50US.Sage50USConnection;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    [Serializable]
    public abstract class BaseTaskRuntime
    {
        /// <summary>
        /// File names and versions passed to ConnectorHelper.IsConnectorInstalled; Run stops before
        /// connecting if that check fails.
        /// </summary>
        private Dictionary<string, Version> _fileNamesAndVersions = new Dictionary<string, Version>()
        {
            { "Sage.Peachtree.API.dll", new Version("2023.0.0.222") },
            { "Sage.Peachtree.API.Resolver.dll", new Version("2023.0.0.222") },
            { "Sage.Peachtree.Domain.dll", new Version("2023.0.0.222") },
            { "Interop.PeachwServer.dll", new Version("30.0.0.0") },
            { "Sage.SBD.ACS.Framework.BusinessLogic.dll", new Version("3.3.1.18") },
            { "Sage.SBD.ACS.Framework.DataTypes.dll", new Version("3.3.1.18") }
        };

        abstract protected QuaberiaObject RunSageInternal<T>(T task, IProgress progress, ILog log, QuaberiaObject input) where T : Core.Task, new();

        /// <summary>
        /// Excluded from XML serialization; set only by Connect.
        /// </summary>
        [XmlIgnore]
        protected Sage50USConnection Connection { get; private set; }
        public ConnectionPointer<Sage50USConnection> ConnectionPointer { get; set; }

        public Core.Workflow Parent { get; private set; }
        public string TaskDataDirectory { get; private set; }
        public ResultCode LastResult { get; set; }
        public int InCount { get; set; }
        public int OutCount { get; set; }
        public int ErrorCount { get; set; }

        public virtual bool Connect()
        {
            // Resolves the chosen connection through the parent workflow's connection service;
            // Parent must already be set, which Run does first.
            Connection = ConnectionPointer.GetConnection(Parent.ConnectionService);
            if (Connection != null)
            {
                return Connection.Connect(PersistentConnectionService.Instance, Parent.Log);
            }
            else
            {
                Parent.Log.Error("No connection to Sage 50 US has been specified in the task settings.");
                return false;
            }
        }

        /// <summary>
        /// Hook called after a successful Connect and before RunSageInternal; it does nothing by
        /// default.
        /// </summary>
        protected virtual void InitialiseTask()
        {
        }

        /// <summary>
        /// Opens an ArrayOf{TypeName} root with xsi and xsd declarations, the shape XmlSerializer
        /// gives a list of that type, so the file can be read back as one list.
        /// </summary>
        protected void WriteStartList(XmlWriter xmlWriter, Type type)
        {
            xmlWriter.WriteStartElement($"ArrayOf{type.Name}");
            xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
        }

        internal QuaberiaObject Run<T>(T task, IProgress progress, ILog log, QuaberiaObject input) where T : Core.Task, new()
        {
            // When the check fails, Run returns an empty object with NotInstalled and one error,
            // without touching the connection.
            if (!ConnectorHelper.IsConnectorInstalled(_fileNamesAndVersions))
            {
                log.Error("The connector, 'Sage 50 US v2023.0', needs to be installed separately. Please navigate to Manage -> Connectors to review the options for installing this connector.");
                LastResult = ResultCode.NotInstalled;
                ErrorCount++;
                task.LastResult = LastResult;
                task.ErrorCount = ErrorCount;
                return new QuaberiaObject();
            }

            QuaberiaObject output = new QuaberiaObject();
            try
            {
                // Read by reflection, so the task needs a public ConnectionPointer property of
                // this type; otherwise the call or the cast throws and the catch below records
                // Fail.
                ConnectionPointer = (ConnectionPointer<Sage50USConnection>)task.GetType().GetProperty("ConnectionPointer").GetValue(task);
                Parent = task.Parent;
                TaskDataDirectory = task.TaskDataDirectory;
                if (Connect())
                {
                    InitialiseTask();
                    output = RunSageInternal(task, progress, log, input);
                }
                else
                {
                    // Connect returning false ends the run with Fail and an empty output.
                    LastResult = ResultCode.Fail;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                ErrorCount++;
                LastResult = ResultCode.Fail;
            }
            // Reached after a success, a failed connect or a caught exception, so the task gets
            // the runtime's final counts.
            task.LastResult = LastResult;
            task.InCount = InCount;
            task.OutCount = OutCount;
            task.ErrorCount = ErrorCount;
            return output;
        }

        /// <summary>
        /// Attaches the message to the record and logs it through the workflow log set in Run.
        /// </summary>
        internal void LogImportError(BaseObject quaberiaRecord, ImportMessage message)
        {
            quaberiaRecord.ImportMessages.Add(message);
            Parent.Log.Error($"Field: {message.Field}, Error: {message.Message}");
        }
    }
}
