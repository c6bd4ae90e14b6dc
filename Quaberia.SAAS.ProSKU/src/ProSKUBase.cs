/*
 * Forms the shared base for the connector's tasks: it resolves the selected connection, tests it,
 * and only then passes control to the subclass through RunProSKUInternal, turning the outcome into
 * the task's LastResult. Subclasses rely on the Log, Progress and ProSKUConnection fields, which
 * are set here before RunProSKUInternal runs. Each subclass supplies its endpoint path through
 * GetEndpoint.
 */
using System;
using System.Xml.XPath;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Editors;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;

namespace Quaberia.SAAS.ProSKU
{
    [SystemAttribute("WMS", "ProSKU")]
    public abstract class ProSKUBase : Core.Task, ILicense, IConvertableConnectionTask<ProSKUConnection>
    {
        /// <summary>
        /// Log and Progress are filled at the start of each run and ProSKUConnection inside
        /// Connect, so none of them can be relied on before RunInternal has reached that point.
        /// </summary>
        protected ILog Log;
        protected IProgress Progress;
        protected ProSKUConnection ProSKUConnection;

        protected abstract string GetEndpoint();
        protected abstract QuaberiaObject RunProSKUInternal();

        [Category("Connection Settings")]
        [DisplayName("Connection")]
        [Description("The connection to use when utilising this connector.")]
        [Editor(typeof(ConnectionTypeEditor<ProSKUConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<ProSKUConnection> ConnectionPointer { get; set; }

        public ProSKUBase()
        {
            // Starts with an empty pointer so the settings editor has an object to fill; Connect
            // treats a pointer that resolves to no connection as an error.
            this.ConnectionPointer = new ConnectionPointer<ProSKUConnection>();
        }

        /// <summary>
        /// Stores log and progress for RunProSKUInternal, which runs only after the connection test
        /// passes. A failed test gives Fail and any exception gives Break. In both cases
        /// an empty object is returned.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var returnObject = new QuaberiaObject();
            try
            {
                Log = log;
                Progress = progress;

                string err;
                if (Connect(out err))
                {
                    returnObject = RunProSKUInternal();
                    LastResult = ResultCode.Success;
                }
                else
                {
                    log.Error(err);
                    LastResult = ResultCode.Fail;
                }
            }
            catch (Exception e)
            {
                log.Error(e);
                LastResult = ResultCode.Break;
            }

            return returnObject;
        }

        /// <summary>
        /// Resolves the pointer through the parent's connection service, then runs TestConnection,
        /// which also builds the web client that later requests use. A missing pointer or
        /// connection throws rather than returning false, so RunInternal records Break for it
        /// instead of Fail.
        /// </summary>
        private bool Connect(out string err)
        {
            err = string.Empty;
            if (ConnectionPointer != null)
            {
                ProSKUConnection = ConnectionPointer.GetConnection(Parent.ConnectionService);
                if (ProSKUConnection != null)
                {
                    return ProSKUConnection.TestConnection(out err);
                }
                throw new Exception($"No connection to {Consts.Connector} has been selected in the task settings.");
            }

            throw new Exception($"No connection to {Consts.Connector} has been selected in the task settings.");
        }
    }
}
