/*
 * Ensures the workflow holds a usable eBay user token. If the stored token is missing or its
 * stored expiry has passed, the code asks eBay's trading API for a session ID, opens a browser
 * dialog where the user signs in, then exchanges that session for a token and saves the token and
 * its hard expiry in the parent's variables. Each API call gets a newly built service, and its
 * credentials include a token only if the active workflow already holds one. Any exception is
 * logged and marks the task as failed instead of propagating.
 */
using System;
using System.Xml.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Extensions;
using Quaberia.Core.UI;
using Quaberia.Ecommerce.Ebay.com.ebay;
using System.Windows.Forms;

namespace Quaberia.Ecommerce.Ebay
{
    [Serializable]
    public class EbayLogin : Core.Task
    {
        [XmlIgnore]
        private IProgress _progress;

        [XmlIgnore]
        private ILog _log;

        public EbayLogin()
        {
            Name = "Ebay Login";
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            var output = new QuaberiaObject();

            _progress = progress;
            _log = log;

            try
            {
                DateTime expiryDate;
                // If the stored expiry is missing or unparsable, TryParse leaves
                // DateTime.MinValue, which is earlier than now, so a new login is forced.
                DateTime.TryParse(Parent.Variables.Search("Ebay.ExpiryDate"), out expiryDate);

                if (string.IsNullOrEmpty(Parent.Variables.Search("Ebay.UserToken")) ||
                    expiryDate < DateTime.Now)
                {
                    FetchAccessCode();
                }

                // Success is also reported when a valid token already existed and no API call was
                // made.
                LastResult = ResultCode.Success;
            }
            catch (Exception exception)
            {
                log.Error(exception);
                LastResult = ResultCode.Fail;
            }

            progress.Complete();

            return output;
        }

        private void FetchAccessCode()
        {
            //Get sessionId
            string sessionId = string.Empty;
            // The SessionID from this response is embedded in the sign-in URL and later passed to
            // FetchToken, so all three steps must use the same session.
            using (var service = GetAPIInterfaceService("GetSessionID"))
            {
                var request = new GetSessionIDRequestType();
                request.RuName = "YOUR_EBAY_RUNAME";
                request.Version = "1211";
                sessionId = service.GetSessionID(request).SessionID;
            }

            //Get AccessCode
            var ebayRedirectUrl = string.Format("{0}?SignIn&RuName={1}&SessID={2}", "https://signin.ebay.com/ws/eBayISAPI.dll",
                "YOUR_EBAY_RUNAME", sessionId);

            var browser = new BrowserDialog
            {
                CallbackUrl = "isAuthSuccessful=true",
                Url = ebayRedirectUrl
            };

            // ShowDialog blocks until the browser dialog closes, so FetchToken runs only after the
            // sign-in page has been shown.
            browser.ShowDialog();

            //Retrieve user token
            using (var service = GetAPIInterfaceService("FetchToken"))
            {
                var request = new FetchTokenRequestType();
                request.SessionID = sessionId;
                request.Version = "1211";

                var response = service.FetchToken(request);

                Parent.Variables.Upsert("Ebay.UserToken", response.eBayAuthToken, false);
                // The expiry is stored as text via ToString, which is the value RunInternal's
                // TryParse reads back on the next run.
                Parent.Variables.Upsert("Ebay.ExpiryDate", response.HardExpirationTime.ToString(), false);
            }
        }

        private eBayAPIInterfaceService GetAPIInterfaceService(string method)
        {
            // The call name goes into the query string, so each service instance serves a single
            // operation; FetchAccessCode builds one per call and disposes it with using.
            var url = string.Format("{0}?callname={1}&siteid={2}&appid={3}&version={4}&routing=default", "https://api.ebay.com/wsapi", method, Consts.SITE_ID,
                "YOUR_EBAY_APP_ID", "1211");
            var service = new eBayAPIInterfaceService();
            service.Url = url;
            service.RequesterCredentials = new CustomSecurityHeaderType();
            service.RequesterCredentials.Credentials = new UserIdPasswordType();
            service.RequesterCredentials.Credentials.AppId = "YOUR_EBAY_APP_ID";
            service.RequesterCredentials.Credentials.DevId = "YOUR_EBAY_DEV_ID";
            service.RequesterCredentials.Credentials.AuthCert = "YOUR_EBAY_CERT_ID";

            // When no workflow is active, or the active one holds no token, the request carries
            // only the application credentials.
            if (Core.RunTime.ActiveWorkflow != null)
            {
                var token = Core.RunTime.ActiveWorkflow.Variables.Search("Ebay.UserToken");
                if (!string.IsNullOrEmpty(token))
                {
                    service.RequesterCredentials.eBayAuthToken = token;
                }
            }

            return service;
        }
    }
}
