/*
 * Shared runtime for Sage 50 US tasks. Run copies the connection pointer, parent workflow and data
 * directory from the task, connects, calls InitialiseTask, then hands off to the subclass's
 * RunSageInternal. Any exception is logged, counted and turns the result into Fail, and the
 * counters are copied back to the task whether or not the run succeeded.
 */
using Sage.Peachtree.API;
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50US.Lookups;
using Quaberia.ERP.Sage50US.Objects;

namespace Quaberia.ERP.Sage50US.Tasks
{
    [Serializable]
    public abstract class BaseTaskRuntime
    {
        /// <summary>
        /// Set only by Connect and left out of XML serialization.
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

        /// <summary>
        /// Subclass overrides call this first and build their lookups from Connection.Company, so
        /// it must have assigned Connection before they continue.
        /// </summary>
        public virtual bool Connect()
        {
            Connection = ConnectionPointer.GetConnection(Parent.ConnectionService);
            if (Connection != null)
            {
                // A resolved connection still yields false if its Connect fails, and Run then
                // records Fail.
                return Connection.Connect(PersistentConnectionService.Instance, Parent.Log);
            }
            else
            {
                Parent.Log.Error("No connection to Sage 50 US has been specified in the task settings.");
                return false;
            }
        }

        protected virtual void InitialiseTask()
        {
        }

        protected void WriteStartList(XmlWriter xmlWriter, Type type)
        {
            // The ArrayOf prefix and the xsi and xsd namespace declarations follow the shape
            // XmlSerializer gives a serialized array of the type; the caller closes the element.
            xmlWriter.WriteStartElement($"ArrayOf{type.Name}");
            xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
        }

        internal QuaberiaObject Run<T>(T task, IProgress progress, ILog log, QuaberiaObject input) where T : Quaberia.Core.Task, new()
        {
            QuaberiaObject returnObject = new QuaberiaObject();

            try
            {
                // Read through reflection because T is only known to be a Quaberia.Core.Task, not a
                // BaseTask.
                ConnectionPointer = (ConnectionPointer<Sage50USConnection>)task.GetType().GetProperty("ConnectionPointer").GetValue(task);
                Parent = task.Parent;
                TaskDataDirectory = task.TaskDataDirectory;

                // InitialiseTask runs only after a successful connect, so an override may rely on
                // Connection being set.
                if (Connect())
                {
                    InitialiseTask();

                    returnObject = RunSageInternal(task, progress, log, input);
                }
                else
                {
                    // ErrorCount is left unchanged on a failed connect; only exceptions increment
                    // it.
                    LastResult = ResultCode.Fail;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                this.ErrorCount++;
                LastResult = ResultCode.Fail;
            }

            // Reached after success, failure or an exception, so the task always receives this
            // runtime's result and counts.
            task.LastResult = LastResult;
            task.InCount = this.InCount;
            task.OutCount = this.OutCount;
            task.ErrorCount = this.ErrorCount;

            // An empty QuaberiaObject is returned when the connection failed or RunSageInternal
            // threw.
            return returnObject;
        }

        protected abstract QuaberiaObject RunSageInternal<T>(T task, IProgress progress, ILog log, QuaberiaObject input) where T : Quaberia.Core.Task, new();

        internal void LogImportError(BaseObject quaberiaRecord, ImportMessage message)
        {
            // The message is kept on the record and also written to the workflow log.
            quaberiaRecord.ImportMessages.Add(message);
            Parent.Log.Error($"Field: {message.Field}, Error: {message.Message}");
        }
    }
}
