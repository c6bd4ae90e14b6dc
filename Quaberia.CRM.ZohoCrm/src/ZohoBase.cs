/*
 * Shared base for the Zoho CRM tasks. It resolves the configured connection, requires a token,
 * runs the subclass's RunZohoInternal, and turns every exception into a failed result; connection
 * and access errors also send a connection failure report. It also provides blocking GET and POST
 * helpers and checks that sort an XML reply into error, message or result. It adds a helper that
 * requests an auth token from the accounts service and the date format used in request parameters.
 * CheckResponse throws a ConnectionException for an invalid-token error, and RunInternal catches
 * it like any other connection failure.
 */
using System;
using System.IO;
using System.Net;
using System.Xml.Linq;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.CRM.ZohoCRM.Objects;
using Quaberia.Core.Editors;
using Quaberia.Core.Helpers;
using System.ComponentModel;

namespace Quaberia.CRM.ZohoCrm
{
    [Serializable]
    public abstract class ZohoBase : Core.Task, ILicense, IConvertableConnectionTask<ZohoConnection>
    {
        /// <summary>
        /// Only RunInternal sets this. Subclasses read it to build request URLs and CheckResponse
        /// passes it to its exception, so these helpers depend on being called during a run.
        /// </summary>
        protected ZohoConnection _connection;

        protected abstract QuaberiaObject RunZohoInternal(IProgress progress, ILog log, QuaberiaObject input);

        [Category("Connection Settings")]
        [DisplayName("Zoho CRM Connection")]
        [Description("The connection to Zoho CRM")]
        [Editor(typeof(ConnectionTypeEditor<ZohoConnection>), typeof(System.Drawing.Design.UITypeEditor))]
        public ConnectionPointer<ZohoConnection> ConnectionPointer { get; set; }

        public ZohoBase()
        {
            this.ConnectionPointer = new ConnectionPointer<ZohoConnection>();
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            QuaberiaObject returnObj = new QuaberiaObject();

            // Progress starts at 0 and Complete is called after the try, so it completes whether
            // the run succeeded or an exception was caught.
            progress.Update(0);

            try
            {
                _connection = this.ConnectionPointer.GetConnection(this.Parent.ConnectionService);
                // A missing connection is logged and fails the task without throwing, so no
                // failure report is sent.
                if (_connection != null)
                {
                    if (_connection.HasToken())
                    {
                        // returnObj keeps its empty default unless RunZohoInternal returns
                        // normally.
                        returnObj = RunZohoInternal(progress, log, input);
                    }
                    else
                    {
                        throw new ConnectionException("Unable to connect to Zoho CRM, no authorization token is specified in the connection. You can request a token via the connection manager.", this._connection);
                    }
                }
                else
                {
                    this.Parent.Log.Error("No connection to Zoho CRM (Deprecated) has been selected in the task settings.");
                    this.LastResult = ResultCode.Fail;
                }
            }
            catch (ConnectionException cEx)
            {
                // Connection errors, including the invalid-token case raised by CheckResponse, are
                // logged and passed to EmailReportHelper's connection failure report before the
                // task is failed.
                log.Error(cEx);

                EmailReportHelper.SendConnectionFailureReport(cEx, this.Parent, log);

                this.LastResult = ResultCode.Fail;
            }
            catch (UnauthorizedAccessException uaEx)
            {
                log.Error(uaEx);

                // For access errors the report is built from the connection and the exception's
                // message rather than from the exception itself.
                EmailReportHelper.SendConnectionFailureReport(this._connection, uaEx.Message, this.Parent, log);

                this.LastResult = ResultCode.Fail;
            }
            catch (Exception ex)
            {
                // Any other exception, such as a failed related-record request in a subclass, is
                // only logged and fails the task.
                log.Error(ex);
                this.LastResult = ResultCode.Fail;
            }

            progress.Complete();
            return returnObj;
        }

        public static String Get(String URI)
        {
            WebRequest req = WebRequest.Create(URI);
            req.ContentType = "application/x-www-form-urlencoded";
            req.Method = "GET";

            // Starts the request and blocks on the wait handle until it finishes, so the call is
            // effectively synchronous. EndGetResponse then throws any network or HTTP error to the
            // caller.
            IAsyncResult r = req.BeginGetResponse(null, null);
            r.AsyncWaitHandle.WaitOne();

            WebResponse resp = req.EndGetResponse(r);

            String result;
            using (StreamReader sr = new StreamReader(resp.GetResponseStream()))
            {
                result = sr.ReadToEnd();
            }
            return result;
        }

        protected String Post(String URI, String xml)
        {
            WebRequest req = WebRequest.Create(URI);
            req.ContentType = "application/x-www-form-urlencoded";
            req.Method = "POST";

            // The body is encoded with RunTime.DefaultEncoding, and ContentLength is set from that
            // byte count before anything is written, so the declared length matches the bytes
            // sent.
            byte[] bytes = RunTime.DefaultEncoding.GetBytes(xml);
            req.ContentLength = bytes.Length;

            Stream os = req.GetRequestStream();
            os.Write(bytes, 0, bytes.Length);
            os.Close();

            IAsyncResult r = req.BeginGetResponse(null, null);
            r.AsyncWaitHandle.WaitOne();

            WebResponse resp = req.EndGetResponse(r);

            String result;
            using (StreamReader sr = new StreamReader(resp.GetResponseStream()))
            {
                result = sr.ReadToEnd();
            }
            return result;
        }

        protected bool CheckResponse(XDocument result, out String message)
        {
            message = String.Empty;

            // Checks run in a fixed order: an error element wins, then a result element with a
            // message, then any result element. A reply with none of these returns false with a
            // generic message.
            if (ContainsError(result))
            {
                if (InvalidAuthCode(result))
                {
                    throw new ConnectionException("Unable to connect to Zoho CRM, the authorization token is not valid. You can request a new token via the connection manager.", this._connection);
                }

                // When a code is present it is put in front of the message, e.g. code C and
                // message M give "C - M".
                String code = result.Root.Element("error").Element("code").Value;
                message = result.Root.Element("error").Element("message").Value;
                if (!String.IsNullOrEmpty(code))
                {
                    message = $"{code} - {message}";
                }
                return false;
            }
            else if (ContainsMessage(result))
            {
                // A result that carries a message still counts as success, and the message is
                // handed back to the caller.
                message = result.Root.Element("result").Element("message").Value;
                return true;
            }
            else if (ContainsResult(result))
            {
                return true;
            }
            else
            {
                message = "An unkown error occurred";
                return false;
            }
        }

        public static bool ContainsError(XDocument result)
        {
            return result.Root.Element("error") != null;
        }

        public static bool InvalidAuthCode(XDocument result)
        {
            // Assumes the error and code elements exist; CheckResponse calls it only after
            // ContainsError has returned true.
            return result.Root.Element("error").Element("code").Value.Equals("4834");
        }

        protected bool ContainsMessage(XDocument result)
        {
            if (ContainsResult(result))
            {
                return result.Root.Element("result").Element("message") != null;
            }
            return false;
        }

        protected bool ContainsResult(XDocument result)
        {
            return result.Root.Element("result") != null;
        }

        public static String GetAuthToken(String email, String password, String appName)
        {
            String authToken = String.Empty, cause = String.Empty;
            Boolean result = false;

            // Spaces are stripped from the password, then the email, password and app name are
            // each escaped into the query string.
            password = password.Replace(" ", String.Empty);
            var response = Get($"https://accounts.zoho.com/apiauthtoken/nb/create?SCOPE=ZohoCRM/crmapi&EMAIL_ID={Uri.EscapeDataString(email)}&PASSWORD={Uri.EscapeDataString(password)}&DISPLAY_NAME={Uri.EscapeDataString(appName)}");

            // The reply is plain text made of KEY=value lines. Each value is read by skipping its
            // prefix's length, e.g. AUTHTOKEN= is 10 characters long.
            var lines = response.Split(new String[]{ "\r\n", "\n" }, StringSplitOptions.None);
            foreach (var l in lines)
            {
                if (l.StartsWith("AUTHTOKEN="))
                {
                    authToken = l.Substring(10);
                }
                if (l.StartsWith("CAUSE="))
                {
                    cause = l.Substring(6);
                }
                if (l.StartsWith("RESULT="))
                {
                    // Any value other than true or false makes Convert.ToBoolean throw a
                    // FormatException.
                    result = Convert.ToBoolean(l.Substring(7).ToLower());
                }
            }                

            // The token is returned only when RESULT was true and AUTHTOKEN was non-empty.
            // Otherwise the exception message uses CAUSE if one was sent.
            if (result && !String.IsNullOrEmpty(authToken))
            {
                return authToken;
            }
            else
            {
                if (!String.IsNullOrEmpty(cause))
                {
                    throw new Exception($"Zoho CRM returned the following error: {cause}");
                }
                throw new Exception("Failed to connected to Zoho CRM. Please check your email and password are correct.");
            }
        }

        protected static String FormatDateTime(DateTime date)
        {
            // Invariant culture and a 24-hour clock keep the text the same on every machine, e.g.
            // 15:30:05 rather than 3:30:05 PM.
            return date.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
