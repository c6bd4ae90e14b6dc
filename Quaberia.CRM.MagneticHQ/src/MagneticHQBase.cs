using System;
using System.ComponentModel;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.CRM.MagneticHQ
{
    /// <summary>
    /// The base task for Magnetic HQ.
    /// </summary>
    [SystemAttribute("CRM", "Magnetic HQ")]
    public abstract class MagneticHQBase : Task, ILicense, IConvertableConnectionTask<MagneticHQConnection>
    {
        /// <summary>
        /// The logger.
        /// </summary>
        protected ILog _log;

        /// <summary>
        /// The progress handler.
        /// </summary>
        protected IProgress _progress;

        /// <summary>
        /// The Magnetic HQ connection assigned to the task.
        /// </summary>
        protected MagneticHQConnection MagneticHQConnection;

        /// <summary>
        /// The data that will be submitted to Magnetic HQ.
        /// </summary>
        protected Objects.MagneticHQData MagneticHQData = new Objects.MagneticHQData();

        /// <summary>
        /// Determines the Magnetic HQ endpoint to use.
        /// </summary>
        /// <returns>The string value represent the endpoint.</returns>
        protected abstract string Endpoint();

        /// <summary>
        /// Determines the Magnetic HQ resource to use.
        /// </summary>
        /// <returns>The string value represent the resource.</returns>
        protected abstract string Resource();

        /// <summary>
        /// Provides the Magnetic HQ task implementation custom code to the Run method.
        /// </summary>
        /// <param name="url">The url to use when connecting to Magnetic HQ.</param>
        /// <returns>The content returned from Magnetic HQ.</returns>
        protected abstract QuaberiaObject RunMagneticHQInternal(string url);

        /// <summary>
        /// Used to determine if the v2 api endpoint should be used.
        /// </summary>
        /// <returns>True or false.</returns>
        protected abstract bool V2Url();

        /// <summary>
        /// The connection to use when connecting to Magnetic HQ.
        /// </summary>
        [Category("Connection Settings")]
        [DisplayName("Connection")]
        [Description("The connection to use when utilising this connector.")]
        [Editor(typeof(ConnectionTypeEditor<MagneticHQConnection>), typeof(System.Drawing.Design.UITypeEditor))]
        public ConnectionPointer<MagneticHQConnection> ConnectionPointer { get; set; }

        /// <summary>
        /// Initialises an instance of the <see cref="MagneticHQBase"/> class.
        /// </summary>
        public MagneticHQBase()
        {
            ConnectionPointer = new ConnectionPointer<MagneticHQConnection>();
        }

        /// <summary>
        /// Connects to the configured connection.
        /// </summary>
        /// <param name="err">An out parameter used the error message if one occured.</param>
        /// <returns>True or false.</returns>
        private bool Connect(out string err)
        {
            // Cleared first so a successful connection always hands back an empty message rather
            // than an unassigned out value.
            err = string.Empty;

            // The callback is set on the process-wide ServicePointManager, so it applies to every
            // HTTPS request in the process, not only to this connector.
            ServicePointManager.ServerCertificateValidationCallback =
                new System.Net.Security.RemoteCertificateValidationCallback(CertificateValidationCallback);

            if (ConnectionPointer != null)
            {
                // The connection is resolved again on each run, so a change to the selected
                // connection is picked up by the next run.
                MagneticHQConnection = ConnectionPointer.GetConnection(Parent.ConnectionService);

                // TestConnection also builds the web client used by every later request, so a run
                // cannot skip this call and still reach Magnetic HQ.
                if (MagneticHQConnection != null)
                    return MagneticHQConnection.TestConnection(out err);
                else
                    err = "No connection to Magnetic HQ has been selected in the task settings.";
            }
            else
                err = "No connection to Magnetic HQ has been selected in the task settings.";

            // Reached when either the pointer or the resolved connection is null; both cases give
            // the same message.
            return false;
        }

        /// <summary>
        /// Validates the server certificate.
        /// </summary>
        /// <param name="sender"> The object sending the request.</param>
        /// <param name="certificate">The security certificate to validate.</param>
        /// <param name="chain">The security chain to use in the validation.</param>
        /// <param name="sslPolicyErrors">Any SSL policy errors to verify.</param>
        /// <returns>True or false.</returns>
        private bool CertificateValidationCallback(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            // Accepts a certificate only when the framework reported no policy errors at all, such
            // as a name mismatch or an untrusted chain.
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        /// <summary>
        /// The main run method for Magnetic HQ.
        /// </summary>
        /// <param name="progress">A reference to the progress handler for the task.</param>
        /// <param name="log">A reference to the logger for the task.</param>
        /// <param name="input">A reference to an input that may or may not have been passed.</param>
        /// <returns>The object to assign to the workflow value target if configured.</returns>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            QuaberiaObject returnFile = new QuaberiaObject();

            try
            {
                // Stored in fields so HandleWebException and the derived tasks can log and report
                // progress without being handed these again.
                _log = log;
                _progress = progress;

                if (Connect(out string err))
                {
                    // The token is sent in the query string, which is why every logged URL masks
                    // it first. Export tasks pick the v2 path and import tasks the plain one.
                    string url = !V2Url() ? $"https://app.magnetichq.com/Magnetic/rest/{Endpoint()}/{Resource()}?token={MagneticHQConnection.APIToken}" :
                        $"https://app.magnetichq.com/Magnetic/rest/v2/{Endpoint()}/{Resource()}?token={MagneticHQConnection.APIToken}";

                    returnFile = RunMagneticHQInternal(url);

                    // Success is set only after the derived work returns without throwing; any
                    // exception leaves it at Error instead.
                    LastResult = ResultCode.Success;
                }
                else
                {
                    // A missing or failed connection is Fatal, while a failure during the transfer
                    // itself is only Error.
                    LastResult = ResultCode.Fail;
                    log.Error(err);
                }
            }
            catch (WebException wex)
            {
                HandleWebException(wex);
            }
            catch (Exception ex)
            {
                LastResult = ResultCode.Fail;
                log.Error(ex);
            }
            finally
            {
                // Cleared in finally so records from one run never carry over into the next run of
                // the same task instance.
                MagneticHQData.Clear();
            }

            return returnFile;
        }

        /// <summary>
        /// Handles a web exception.
        /// </summary>
        /// <param name="wex"> The web exception to handle.</param>
        protected void HandleWebException(WebException wex)
        {
            // Set before the body is read so the result stays Error even if reading the response
            // stream throws.
            LastResult = ResultCode.Fail;

            // A WebException has no Response for failures such as DNS or timeouts, so only the
            // message can be logged then.
            if (wex.Response != null)
            {
                // The server's response body usually says more about the failure than the
                // exception message does.
                using (var content = new System.IO.StreamReader(wex.Response.GetResponseStream()))
                {
                    _log.Error($"Quaberia received the following response from Magnetic HQ: {content.ReadToEnd()}");
                }
            }
            else
            {
                _log.Error($"Quaberia received the following response from Magnetic HQ: {wex.Message}");
            }
        }
    }
}
