/*
 * Base for every Workbook task. It resolves the selected connection and tests it, and only then
 * hands control to the subclass's RunWorkbookInternal. The connection test runs the hello and
 * handshake and creates the connection's WorkbookApiHelper, so subclasses can use
 * WorkbookConnection only inside RunWorkbookInternal. Any exception is caught here, logged and
 * turned into a Fail result, and an empty QuaberiaObject is returned.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Workbook;
using Quaberia.Core.Editors;

namespace Quaberia.SAAS.Workbook
{
    [SystemAttribute("Other", "Workbook")]
    public abstract class WorkbookBase : Core.Task, ILicense
    {
        #region Properties

        /// <summary>
        /// Set at the start of each run so subclass methods that take no progress or log parameters
        /// can still report and log.
        /// </summary>
        protected IProgress Progress;
        protected ILog Log;

        [Category("Connection Settings")]
        [DisplayName("Workbook Connection")]
        [Description("Select the workbook connection you'd like to perform this task with.")]
        [Editor(typeof(ConnectionTypeEditor<WorkbookConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<WorkbookConnection> ConnectionPointer { get; set; }

        #endregion Properties

        #region Constructor

        public WorkbookBase()
            : base()
        {
            ConnectionPointer = new ConnectionPointer<WorkbookConnection>();
        }

        #endregion


        #region Methods
        protected WorkbookConnection WorkbookConnection;

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            QuaberiaObject quaberiaObject = new QuaberiaObject();
            Progress = progress;
            Log = log;
            try
            {
                this.WorkbookConnection = ConnectionPointer.GetConnection(Parent.ConnectionService);
                if (this.WorkbookConnection != null)
                {
                    string errorMessage;
                    // This call performs the hello and handshake and builds the API helper that
                    // the subclasses call.
                    if (this.WorkbookConnection.TestConnection(out errorMessage))
                    {
                        quaberiaObject = RunWorkbookInternal(progress, log, input);
                    }
                    else
                    {
                        LastResult = ResultCode.ConnectionFailed;
                        log.Error(errorMessage);
                    }
                }
                else
                {
                    // Reached when no connection is chosen in the task settings.
                    LastResult = ResultCode.Fail;
                    log.Error(string.Format("No connection to {0} has been selected in the task settings.", "Workbook"));
                }
            }
            catch (ConnectionException ex)
            {
                LastResult = ResultCode.Fail;
                log.Error(ex);
            }
            catch (Exception ex)
            {
                LastResult = ResultCode.Fail;
                log.Error(ex);
            }
            return quaberiaObject;
        }

        protected abstract QuaberiaObject RunWorkbookInternal(IProgress progress, ILog log, QuaberiaObject input);

        #endregion Methods
    }
}
