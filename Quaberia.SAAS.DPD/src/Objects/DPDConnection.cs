/*
 * Stores DPD account credentials and the session token obtained with them, and decides when that
 * session counts as open. Open posts a login through DPDAPIClient; since the connection is not
 * open at that point, the client attaches Basic credentials. A returned token is kept with a local
 * expiry one hour ahead, and while IsOpen holds, DPDAPIClient sends it as GeoSession on every
 * request. TestConnection logs in when needed and then confirms the session with a country lookup.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Quaberia.Core.Connections;
using System.Net;
using Quaberia.SAAS.DPD.APIClient;
using Quaberia.SAAS.DPD.APIClient.Objects;
using Quaberia.Core.Attributes;

namespace Quaberia.SAAS.DPD.Objects
{
    [Serializable]
    [ConnectionEditor(typeof(GenericConnectionEditor), "Please enter your account number, username and password.", typeof(SAAS.DPD.Properties.Resources), "DPD")]
    [ConnectionTypeName("DPD")]
    public class DPDConnection : PersistentConnection
    {
        public DPDConnection()
        {
        }

        [DisplayName("Account Number")]
        public string AccountNumber { get; set; }
        public string Username { get; set; }
        [PasswordPropertyText(true)]
        public string Password { get; set; }

        [Browsable(false)]
        public string Session { get; set; }

        private DateTime? _sessionExpiryDate = null;
        [Browsable(false)]
        public DateTime? SessionExpiryDate { get => _sessionExpiryDate; set => _sessionExpiryDate = value; }

        [Browsable(false)]
        public override bool IsOpen
        {
            get
            {
                // Open only while a token exists and its expiry is later than the local clock; for
                // example, a token stored at 10:00 expires at 11:00, and from 11:00 on IsOpen is
                // false.
                return (SessionExpiryDate != null && SessionExpiryDate.HasValue && SessionExpiryDate.Value > DateTime.Now) && !string.IsNullOrEmpty(Session);
            }
        }

        public override void Close()
        {
            // Clearing both makes IsOpen false, so the next client falls back to Basic
            // credentials.
            Session = null;
            SessionExpiryDate = null;
        }

        protected override bool Open(out string message)
        {
            message = "";
            // All three values are required; if any is missing, no request is sent and Open
            // returns false.
            if (!string.IsNullOrEmpty(this.AccountNumber) && !string.IsNullOrEmpty(this.Username) && !string.IsNullOrEmpty(this.Password))
            {
                // Send Login request (aim of this request is to obtain the session id)
                var client = new DPDAPIClient(this);
                var request = new DPDRestRequest();
                request.Method = RestSharp.Method.Post;
                request.Resource = "user/?action=login";

                var response = client.Execute<DPDResponse<Login>>(request);

                // Success needs HTTP 200 and a non-empty session token; anything else only builds
                // the message and returns false.
                if (response.StatusCode == HttpStatusCode.OK && response.Data != null && response.Data.Result != null && !string.IsNullOrEmpty(response.Data.Result.Session))
                {                    
                    Session = response.Data.Result.Session;
                    // The expiry is set here rather than read from the response, measured on the
                    // local clock.
                    SessionExpiryDate = DateTime.Now.AddHours(1);
                    return true;
                }
                else if (response.Data != null && response.Data.Errors != null && response.Data.Errors.Count > 0)
                {
                    // Each error becomes one "code - message" line; for example, code E1 with
                    // message Bad login gives "E1 - Bad login".
                    message = "There was an error authenticating with DPD:\n\n" + string.Join("\n", response.Data.Errors.Select(e => e.Code + " - " + e.Message));
                }
                else
                {
                    // With no parsable errors, the numeric HTTP status and the raw body are
                    // reported instead.
                    message = string.Format("There was an error authenticating with DPD and the response could not be parsed. The following error code and message was returned: {0} - {1}", Convert.ToInt32(response.StatusCode), response.Content);
                }
            }
            else
            {
                message = "Please provide an account number, a username and a password.";
            }

            return false;
        }

        public override bool TestConnection(out string errorMsg)
        {
            // An open session is reused without a new login; Open runs outside TestSession's try
            // block, so an exception it throws reaches the caller.
            if (!IsOpen)
            {
                if (!Open(out errorMsg))
                {
                    return false;
                }
            }

            return TestSession(out errorMsg);
        }

        private bool TestSession(out string errorMsg)
        {
            var success = false;
            errorMsg = "";

            try
            {
                var client = new DPDAPIClient(this);
                var request = new DPDRestRequest();
                request.Method = RestSharp.Method.Get;
                // A GET for the GB country record checks that DPD accepts the current session.
                request.Resource = string.Format("shipping/country/{0}", "GB");

                var response = client.Execute<DPDResponse<Country>>(request);

                // Only the status is checked; the returned country data is not inspected.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    success = true;
                }
                else if (response.Data != null && response.Data.Errors != null && response.Data.Errors.Count > 0)
                {
                    errorMsg = "There was an error testing the connection with DPD:\n\n" + string.Join("\n", response.Data.Errors.Select(e => e.Code + " - " + e.Message));
                }
                else if (response.ErrorException != null)
                {
                    errorMsg = response.ErrorMessage + "\n\n" + response.ErrorException.StackTrace;
                }
                else
                {
                    errorMsg = string.Format("There was an error testing the connection with DPD and the response could not be parsed. The following error code and message was returned: {0} - {1}", Convert.ToInt32(response.StatusCode), response.Content);
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown while building or running the request are returned as the
                // error message instead of propagating.
                errorMsg = ex.Message;
            }

            return success;
        }
    }
}
