using System;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.SAAS.Workbook.Objects;
using System.Net.Http;
using Quaberia.SAAS.Workbook.Properties;
using System.Text;
using Newtonsoft.Json;

namespace Quaberia.SAAS.Workbook
{
    /// <summary>
    /// Holds the URL and credentials and, after a successful test, the API helper that the tasks
    /// use for their requests.
    /// </summary>
    [ConnectionTypeName("Workbook")]
    [ConnectionEditor(typeof(GenericConnectionEditor), "Please enter your workbook url, username and password.", typeof(Resources), "workbook")]
    public class WorkbookConnection : Connection
    {
        #region Properties

        public string Url { get; set; }
        public string Username { get; set; }

        [PasswordPropertyText]
        public string Password { get; set; }
        /// <summary>
        /// The helper is not serialised and exists only after TestConnection has run in this
        /// process.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public WorkbookApiHelper WorkbookApiHelper;

        /// <summary>
        /// Session cookie values kept across requests; they are hidden from the editor but still
        /// serialised with the connection.
        /// </summary>
        [Browsable(false)]
        public string id { get; set; }
        [Browsable(false)]
        public string pid { get; set; }
        #endregion

        #region Constructors

        public WorkbookConnection() : base()

        {
            this.Url = string.Empty;
            this.Username = string.Empty;
            this.Password = string.Empty;
        }

        #endregion Constructors

        #region Methods
        // tests the connection and returns a value dependant on whether the connect succeeded or not
        public override bool TestConnection(out string errorMsg)
        {
            errorMsg = string.Empty;
            if (IsValid())
            {
                try
                {
                    // Initialise url, endpoint and API Helper
                    string ssid = id;
                    string sspid = pid;
                    Int32 hello;
                    APIUser u = new APIUser();
                    u.Username = Username;
                    u.Password = Password;

                    // A new helper gives a new cookie container, so any earlier session cookies in
                    // memory are dropped.
                    WorkbookApiHelper = new WorkbookApiHelper(Url);

                    StringContent content = new StringContent(
                    JsonConvert.SerializeObject(u)
                    , Encoding.UTF8
                    , "application/json");

                    // Make Hello request, and get hsake request with hello value - this returns cookies that we need to make requests to our endpoint
                    if (WorkbookApiHelper.HelloRequest(content, id, pid, out ssid, out sspid, out hello) && WorkbookApiHelper.Handshake(u, hello.ToString(), id, pid, out ssid, out sspid))
                    {
                        // Return true if both these succeed and store our cookies for other tasks that use the workbook connection
                        id = ssid;
                        // Only the id is copied back; the pid property stays as it was.
                        sspid = pid;
                        return true;
                    }

                }
                catch (System.Net.WebException webEx)
                {
                    // The body is read when the exception carries a response; otherwise the
                    // exception message is used.
                    var httpResponse = (System.Net.HttpWebResponse)webEx.Response;
                    errorMsg = webEx.Response == null ? webEx.Message : new System.IO.StreamReader(webEx.Response.GetResponseStream()).ReadToEnd();
                }
                catch (Exception ex)
                {
                    errorMsg = ex.Message;
                }
            }
            else
            {
                errorMsg = "Please provide a valid url, username and password before trying to connect";
            }
            return false;
        }

        /// <summary>
        /// All three settings must be non-empty before any network call is tried.
        /// </summary>
        private bool IsValid()
        {
            return (!String.IsNullOrEmpty(this.Url) && !String.IsNullOrEmpty(this.Username) && !String.IsNullOrEmpty(this.Password));
        }

        #endregion Methods
    }
}
