/*
 * Base for Sage Intacct tasks. RunInternal resolves the selected connection, connects, builds the
 * client and an empty root element, then hands off to the subclass's RunSageIntacctInternal.
 * Failures are logged and mark the result as failed instead of propagating, and progress is
 * completed in every case. Subclasses supply the object name, the root element name and related
 * names, and can call InitializeXDocument to start a request document from the root element.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Linq;
using System.Xml.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.SageIntacct.Api;
using Objects = Quaberia.Core.Objects;
using Task = Quaberia.Core.Task;

namespace Quaberia.ERP.SageIntacct.Tasks
{
    [System("Accounting", "Sage Intacct")]
    public abstract class SageIntacctBaseTask : Task
    {
        #region Abstract Fields / Properties

        protected abstract string FriendlyTypeName { get; }
        protected abstract string IdFieldName { get; }
        protected abstract string TruthRecordTypeName { get; }

        [Browsable(false)]
        [XmlIgnore]
        public abstract string ObjectName { get; }

        /// <summary>
        /// Name given to RootElement at the start of each run.
        /// </summary>
        protected abstract string Root { get; }

        #endregion

        [XmlIgnore]
        [Browsable(false)]
        public QuaberiaSageIntacctClient Client { get; private set; }

        protected SageIntacctConnection Connection { get; private set; }

        [Category("Connection Settings")]
        [DisplayName("Connection")]
        [Description("The connection to use when utilising this connector.")]
        [Editor(typeof (ConnectionTypeEditor<SageIntacctConnection>), typeof (UITypeEditor))]
        public ConnectionPointer<SageIntacctConnection> ConnectionPointer { get; set; } =
            new ConnectionPointer<SageIntacctConnection>();

        protected XElement RootElement { get; private set; }

        #region Run Overrides

        protected override Objects.QuaberiaObject RunInternal(IProgress progress, ILog log, Objects.QuaberiaObject input)
        {
            // Returned as is, an empty object, whenever the run fails before
            // RunSageIntacctInternal returns.
            var output = new Objects.QuaberiaObject();

            try
            {
                Connection = ConnectionPointer.GetConnection(Parent.ConnectionService);

                if (Connection != null)
                {
                    // A failed Connect sets Fail without logging anything here.
                    if (Connection.Connect(PersistentConnectionService.Instance, log))
                    {
                        Client = new QuaberiaSageIntacctClient(new Intacct.SDK.OnlineClient(Connection.ClientConfig), Connection);

                        // Created fresh for each run, before the subclass code that may call
                        // InitializeXDocument.
                        RootElement = new XElement(Root);

                        output = RunSageIntacctInternal();
                    }
                    else
                        LastResult = ResultCode.Fail;
                }
                else
                {
                    log.Error($"No connection to {"Sage Intacct"} has been selected in the task settings.");
                    
                    LastResult = ResultCode.Fail;
                }
            }
            catch (ConnectionException cex)
            {
                // Log error, send conn failure report and set result
                Parent.Log.Error(cex);
                // Connection failures also send a failure report, and they are logged to
                // Parent.Log rather than to the log passed in.
                EmailReportHelper.SendConnectionFailureReport(cex, Parent, Parent.Log);

                LastResult = ResultCode.Fail;
            }
            catch (Exception ex)
            {
                HandleGenericException(ex);
            }
            finally
            {
                // Runs whether the run succeeds or fails, so progress always completes.
                progress.Complete();
            }

            return output;
        }

        protected abstract Objects.QuaberiaObject RunSageIntacctInternal();
        #endregion

        #region Supporting methods
        protected void HandleGenericException(Exception ex)
        {
            // Logs only the innermost exception. If an exception wraps another that wraps a
            // timeout, only the timeout is logged.
            while (ex.InnerException != null)
                ex = ex.InnerException;

            Parent.Log.Error(ex);

            LastResult = ResultCode.Fail;
        }

        protected XDocument InitializeXDocument()
        {
            var xdoc = new XDocument();

            // Needs RootElement from RunInternal. If RootElement already belongs to an earlier
            // document, LINQ to XML adds a copy, so later changes to RootElement do not reach this
            // document.
            xdoc.Add(RootElement);

            return xdoc;
        }
        #endregion
    }
}
