/*
 * Supplies the common run wrapper for webCRM tasks. It resolves the selected connection, connects
 * it, builds the ApiClient that subclasses reach through Client, and only then calls the abstract
 * RunwebCRMInternal. Every failure path sets LastResult to Fail and returns an empty
 * QuaberiaObject: no connection chosen, a failed connect, or an exception. Progress is set to 0
 * before the work and completed afterwards.
 */
using Quaberia.CRM.webCRM.Client;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Quaberia.Core.Objects;
using Quaberia.Core.Connections;

namespace Quaberia.CRM.webCRM
{
    [SystemAttribute(SystemCategory.CRM, Consts.Connector)]
    public abstract class webCRMBase : Task, ILicense
    {
        [Category("Connection Settings")]
        [DisplayName("webCRM Connection")]
        [Description("The connection to webCRM")]
        [Editor(typeof(ConnectionTypeEditor<webCRMConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<webCRMConnection> ConnectionPointer { get; set; }

        /// <summary>
        /// Replaced at the start of each run after a successful connect, and null before the first
        /// such run.
        /// </summary>
        internal ApiClient Client { get; private set; }

        public webCRMBase() : base()
        {
            this.ConnectionPointer = new ConnectionPointer<webCRMConnection>();
        }

        /// <summary>
        /// Exceptions other than ConnectionException are logged and set LastResult to Fail, and
        /// the empty output object is returned.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var output = new QuaberiaObject();
            progress.Update(0);
            try
            {
                var connection = ConnectionPointer.GetConnection(this.Parent.ConnectionService);
                if (connection != null)
                {
                    // A false return is not logged by this method; only LastResult records the
                    // failure.
                    if (connection.Connect(PersistentConnectionService.Instance, log))
                    {
                        Client = new ApiClient(connection)
                        {
                            SaveAPIDataToFile = this.DebugLoggingEnabled
                        };
                        output = RunwebCRMInternal(progress, log, input);
                    }
                    else
                    {
                        this.LastResult = ResultCode.Fail;
                    }
                }
                else
                {
                    this.Parent.Log.Error(string.Format("No connection to {0} has been selected in the task settings.", Consts.Connector));
                    this.LastResult = ResultCode.Fail;
                }
            }
            catch (ConnectionException ex)
            {
                log.Error(ex);
                // Only connection failures trigger the email report; other errors are not emailed.
                EmailReportHelper.SendConnectionFailureReport(ex, this.Parent, log);
                this.LastResult = ResultCode.Fail;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                this.LastResult = ResultCode.Fail;
            }
            progress.Complete();
            return output;
        }      

        /// <summary>
        /// Called only after Client has been set. Implementations set their own LastResult and
        /// counts and return the task output.
        /// </summary>
        protected abstract QuaberiaObject RunwebCRMInternal(IProgress progress, ILog log, QuaberiaObject input);
    }
}
