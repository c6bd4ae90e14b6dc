/*
 * Base for connections that stay open across tasks and are tracked by a shared service. Connect
 * runs the BeforeOpen hook and then the subclass's Open. When Open succeeds, it registers the
 * connection with the service. When Open fails, it logs, closes whatever was partly opened and
 * sends a failure report. TestConnection opens and closes in one step and never registers.
 */
using System;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Log;
using Quaberia.Core.Objects;

namespace Quaberia.Core.Connections
{
    public abstract class PersistentConnection : Connection
    {
        private const string ErrorFormat = "Failed to connect to {0}: {1}";


        public abstract bool IsOpen { get; }

        /// <summary>
        /// Implementations return false with a reason in message; a message returned alongside true
        /// is logged only at debug level.
        /// </summary>
        protected abstract bool Open(out string message);

        public abstract void Close();

        internal virtual void BeforeOpen(IPersistentConnectionService service, ILog log)
        {
            //Does nothing by default
        }

        /// <summary>
        /// An already open connection returns true without being reopened or registered again. The
        /// failure report goes out only when the result is false, which includes an exception
        /// thrown from BeforeOpen or Open.
        /// </summary>
        public bool Connect(IPersistentConnectionService service, ILog log)
        {
            bool result = false;
            string errorMessage = string.Empty;
            if (IsOpen == false)
            {
                try
                {
                    BeforeOpen(service, log);
                    if (Open(out errorMessage))
                    {
                        service.RegisterOpenConnection(this);
                        result = true;

                        if (string.IsNullOrEmpty(errorMessage) == false)
                        {
                            log.Debug(errorMessage, LogLevelEnum.Task);
                        }
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(errorMessage))
                        {
                            errorMessage = "An unknown error occurred.";
                        }
                        log.Error(string.Format(ErrorFormat,
                            ConnectionHelper.GetConnectionTypeName(this.GetType()),
                            errorMessage));
                        // Closing after a failed open releases anything Open had set up. TryClose
                        // swallows its own errors so they can't hide the original failure.
                        TryClose();
                    }
                }
                catch (Exception ex)
                {
                    errorMessage = ex.Message;
                    log.Error("Failed to connect to " + ConnectionHelper.GetConnectionTypeName(this.GetType()), ex);
                    TryClose();
                }
            }
            else //it is open already
            {
                result = true;
            }

            if (result == false)
            {
                EmailReportHelper.SendConnectionFailureReport(this, errorMessage, RunTime.ActiveWorkflow, log);
            }

            return result;
        }

        /// <summary>
        /// The finally block closes even after success, so a test leaves nothing open and registers
        /// nothing. Unlike Connect, it sends no failure report.
        /// </summary>
        public override bool TestConnection(out string errorMsg)
        {
            errorMsg = String.Empty;
            bool isSuccessful = false;

            try
            {
                isSuccessful = Open(out errorMsg);
            }
            catch (Exception e)
            {
                errorMsg = string.Format(ErrorFormat,
                    ConnectionHelper.GetConnectionTypeName(this.GetType()),
                    e.Message);

                using (var logService = new LogService())
                    logService.Error(e);
            }
            finally
            {
                TryClose();
            }

            return isSuccessful;
        }

        private void TryClose()
        {
            try
            {
                this.Close();
            }
            catch (Exception)
            {
                //Do nothing in this case
            }
        }
    }
}
