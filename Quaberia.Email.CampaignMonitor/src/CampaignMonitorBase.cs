/*
 * Gives every Campaign Monitor task a shared run path. RunInternal calls Connect to resolve the
 * stored connection, builds API-key authentication from it and passes that to the subclass's
 * RunCampaignMonitorInternal. Connect must run first because it fills the _connection field that
 * RunInternal then reads. Any exception from the subclass is logged and becomes a Fail result, so
 * a subclass may throw to abort a run. LogError gathers bulk-import error results for subclasses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Email.CampaignMonitor.Objects;
using createsend_dotnet;

namespace Quaberia.Email.CampaignMonitor
{
    [SystemAttribute("CRM", "Campaign Monitor")]
    public abstract class CampaignMonitorBase : Core.Task, ILicense, IConvertableConnectionTask<CampaignMonitorConnection>
    {
        #region Properties

        /// <summary>
        /// Set by each Connect call; a null or invalid value stops the run before any API call is
        /// made.
        /// </summary>
        private CampaignMonitorConnection _connection;

        [Category("Connection Settings")]
		[DisplayName("Connection")]
        [Description("The connection details for Campaign Monitor.")]
        [Editor(typeof(ConnectionTypeEditor<CampaignMonitorConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<CampaignMonitorConnection> ConnectionPointer { get; set; }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Called only after Connect succeeds; exceptions thrown here are caught by RunInternal and
        /// recorded as ResultCode.Fail.
        /// </summary>
        protected abstract QuaberiaObject RunCampaignMonitorInternal(IProgress progress, ILog log, QuaberiaObject input, ApiKeyAuthenticationDetails auth);

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns true only when a connection resolves and reports itself valid. Each failure case
        /// logs its own error and leaves the caller to set Fail.
        /// </summary>
        private bool Connect()
        {
            bool result = false;
            _connection = ConnectionPointer.GetConnection(Parent.ConnectionService);
            if (_connection != null)
            {
                if (_connection.IsValid())
                {
                    result = true;
                }
                else
                {
                    Parent.Log.Error("The connection to Campaign Monitor is not valid.");
                }
            }
            else
            {
                Parent.Log.Error("There is no Campaign Monitor connection stored in the task.");
            }
            return result;
        }

        protected void LogError(ILog log, CreatesendException ex, List<ErrorResult<BulkImportResults>> failed)
        {
            // Expects the exception's Data to carry the bulk-import result under the ErrorResult
            // key. The cast result is added to the caller's list before the message is logged.
            ErrorResult<BulkImportResults> errorResult = (ErrorResult<BulkImportResults>)ex.Data["ErrorResult"];
            failed.Add(errorResult);
            log.Error(ex.Message);
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            // This empty file value is what callers get back when connecting fails or the subclass
            // throws.
            var result = new QuaberiaObject(QuaberiaObjectType.FileValue);
            try
            {
                if (Connect())
                {
                    ApiKeyAuthenticationDetails apiKeyAuthentication = new ApiKeyAuthenticationDetails(_connection.api);
                    result = RunCampaignMonitorInternal(progress, log, input, apiKeyAuthentication);
                    LastResult = ResultCode.Success;
                }
                else
                {
                    LastResult = ResultCode.Fail;
                }
            }
            catch (CreatesendException ex)
            {
                // Createsend errors are logged with a prefix and the full exception text. Every
                // other exception falls to the general handler below, and both handlers end with
                // Fail.
                log.Error(string.Format("Createsend Exception: {0}", ex));
                LastResult = ResultCode.Fail;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }
            // Runs on every path, whether the run succeeded or an exception was caught.
            progress.Complete();
            return result;
        }

        #endregion
    }
}
