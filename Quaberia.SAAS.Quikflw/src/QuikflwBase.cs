/*
 * Shared run logic for every Zigaflow task. RunInternal resolves the configured connection through
 * the parent's connection service and builds an API client with a JSON serializer and the run's
 * log. It then hands control to the subclass's RunQuikflwInternal. The Connection and Client
 * properties are set only at that point, so subclasses may rely on them only inside
 * RunQuikflwInternal and the methods it calls. With no connection selected, the run logs an error,
 * marks the result as failed and returns an empty QuaberiaObject.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using SystemAttribute = Quaberia.Core.Attributes.SystemAttribute;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.SAAS.Quikflw.Client;
using Quaberia.SAAS.Quikflw.Objects;

namespace Quaberia.SAAS.Quikflw
{
    [System("CRM", "Zigaflow")]
    public abstract class QuikflwBase : Quaberia.Core.Task, ILicense
    {
        [Category("Connection Settings")]
        [DisplayName("Zigaflow Connection")]
        [Description("The connection to Zigaflow")]
        [Editor(typeof(ConnectionTypeEditor<QuikflwConnection>), typeof(System.Drawing.Design.UITypeEditor))]
        public ConnectionPointer<QuikflwConnection> ConnectionPointer { get; set; }

        protected QuikflwConnection Connection { get; set; }

        /// <summary>
        /// Rebuilt on every run; the private setter keeps subclasses from replacing it.
        /// </summary>
        internal QuikflwApiClient Client { get; private set; }

        public QuikflwBase()
        {
            this.Name = "Zigaflow";
            ConnectionPointer = new ConnectionPointer<QuikflwConnection>();
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject output = new QuaberiaObject();

            Connection = ConnectionPointer.GetConnection(this.Parent.ConnectionService);
            if (Connection != null)
            {
                // With debug logging enabled on the task, the client is told to save raw API data
                // to file.
                Client = new QuikflwApiClient(Connection, new QuikflwJsonSerializer(), log)
                {
                    SaveAPIDataToFile = this.DebugLoggingEnabled
                };

                output = RunQuikflwInternal(progress, log, input);
            }
            else
            {
                this.Parent.Log.Error("No connection to Zigaflow has been selected in the task settings.");
                // The subclass never runs in this branch, so Fail is the only result set.
                LastResult = Core.Objects.ResultCode.Fail;
            }

            // Complete is called on both branches, after the subclass's work, so subclasses need
            // not call it themselves.
            progress.Complete();
            return output;
        }

        protected abstract QuaberiaObject RunQuikflwInternal(IProgress progress, ILog log, QuaberiaObject input);
    }
}
