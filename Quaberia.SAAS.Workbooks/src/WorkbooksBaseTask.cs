/*
 * Base class for Workbooks tasks. RunInternal resolves the selected WorkbooksConnection, builds a
 * WorkbooksApi from its login parameters, stores the log and progress, and then hands control to
 * the derived RunWorkbooksInternal. Failures are logged and mapped to result codes, and a
 * connection failure also sends an email report. The finally block settles LastResult, with
 * cancellation taking precedence. WriteStartElement gives derived tasks a common Records root for
 * their XML output.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;
using System.Xml;
using Workbooks.API;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Core.Helpers;
using System.Xml.Serialization;
using Quaberia.Core.TypeConverters;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Editors;
using Quaberia.Core.Connections;
using Quaberia.SAAS.Workbooks;

namespace Quaberia.SAAS.Workbooks
{
    [System("CRM", "Workbooks")]
    public abstract class WorkbooksBaseTask : Task
    {
        public WorkbooksBaseTask()
        {
            // Created here so ConnectionPointer is non-null on a new task, since RunInternal reads
            // it without a null check.
            this.ConnectionPointer = new ConnectionPointer<WorkbooksConnection>();
        }
        [Category("Connection Settings")]
        [DisplayName("Connection")]
        [Description("The connection to use when utilising this connector.")]
        [Editor(typeof(ConnectionTypeEditor<WorkbooksConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<WorkbooksConnection> ConnectionPointer { get; set; }
        /// <summary>
        /// Set by RunInternal only after a connection is resolved, together with Log and Progress,
        /// so RunWorkbooksInternal can use all three; all are null before the first run.
        /// </summary>
        protected WorkbooksApi WorkbooksAPI { get; private set; }
        protected ILog Log { get; private set; }
        protected IProgress Progress { get; private set; }
        /// <summary>
        /// Built fresh on each read, so callers may change it freely. CloseOutput closes the
        /// underlying stream along with the writer, and CheckCharacters false lets characters that
        /// are invalid in XML pass without being checked.
        /// </summary>
        protected XmlWriterSettings XmlWriterSettings
        {
            get
            {
                return new XmlWriterSettings()
                {
                    Indent = true,
                    Encoding = RunTime.DefaultEncoding,
                    CloseOutput = true,
                    CheckCharacters = false
                };
            }
        }
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            QuaberiaObject result = new QuaberiaObject();
            // Cleared so the finally block below can tell whether this run has set a result.
            this.LastResult = ResultCode.Unknown;
            try
            {
                // A null connection means none was selected; it is reported as a plain Fail, and
                // the derived task is never called.
                var connection = this.ConnectionPointer.GetConnection(Parent.ConnectionService);
                if (connection != null)
                {
                    this.WorkbooksAPI = new WorkbooksApi(connection.LoginParameters);
                    this.Log = log;
                    this.Progress = progress;
                    result = this.RunWorkbooksInternal();
                }
                else
                {
                    log.Error(string.Format("No connection to {0} has been selected in the task settings.", "Workbooks"));
                    this.LastResult = ResultCode.Fail;
                }
            }
            catch (ConnectionException cEx)
            {
                log.Error(cEx);
                // Connection failures are caught before the general handlers, so only they trigger
                // the email report and the ConnectionFailed code.
                EmailReportHelper.SendConnectionFailureReport(cEx, this.Parent, log);
                this.LastResult = ResultCode.ConnectionFailed;
            }
            catch (WorkbooksApiException wEx)
            {
                log.Error(wEx);
                this.LastResult = ResultCode.Fail;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                this.LastResult = ResultCode.Fail;
            }
            finally
            {
                // The finally block runs last. Cancellation takes precedence; otherwise the result
                // set by the derived task, or the Fail or ConnectionFailed chosen above, stays, and
                // only a run that set none gets its code from InCount.
                if (progress.Cancelled)
                {
                    this.LastResult = ResultCode.Cancelled;
                }
                else if (this.LastResult != ResultCode.Unknown)
                {
                    // Kept as set during this run.
                }
                else if (this.InCount > 0)
                {
                    this.LastResult = ResultCode.Success;
                }
                else
                {
                    this.LastResult = ResultCode.NoRecordsProcessed;
                }
            }

            return result;
        }
        /// <summary>
        /// Runs with WorkbooksAPI, Log and Progress already set. It may set LastResult itself, and
        /// the finally block in RunInternal then keeps that value.
        /// </summary>
        protected abstract QuaberiaObject RunWorkbooksInternal();
        /// <summary>
        /// Opens a Records element and leaves it open, so the caller must write the matching end
        /// element. Key and Operation are written only when given: for example, endpoint
        /// "crm/organisations" with no key and no operation yields only the Endpoint attribute plus
        /// the xsi and xsd namespace declarations.
        /// </summary>
        protected virtual void WriteStartElement(XmlWriter xmlWriter, string endpoint, string key = "", Enums.OperationType? operation = null)
        {
            xmlWriter.WriteStartElement("Records");
            xmlWriter.WriteAttributeString("Endpoint", endpoint);
            if (!string.IsNullOrEmpty(key))
            {
                xmlWriter.WriteAttributeString("Key", key);
            }
            if (operation != null)
            {
                xmlWriter.WriteAttributeString("Operation", operation.Value.ToString());
            }
            xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
        }
    }
}
