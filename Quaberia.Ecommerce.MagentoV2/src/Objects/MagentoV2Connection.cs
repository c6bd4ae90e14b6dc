/*
 * Stores the settings for reaching one Magento store and turns them into a MagentoV2ApiClient.
 * IsValid checks only Url and Token, and Connect refuses to build a client without them.
 * RefreshToken posts a username and password to the admin token endpoint and stores the token that
 * comes back. TestConnection then requests a single order page to prove that the URL and token
 * work.
 */
using System;
using System.Net;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using Quaberia.Core.Connections;
using Quaberia.Ecommerce.MagentoV2.UI;
using Newtonsoft.Json.Linq;
using RestSharp;

namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    [ConnectionTypeName("Magento v2")]
    [ConnectionEditor(typeof(MagentoV2ConnectionEditor))]
    [HelpLink("magento-v2/connection.html")]
    public class MagentoV2Connection : Connection
    {
        #region Public Properties

        /// <summary>
        /// Every string setting starts empty rather than null, so IsValid and Equals see empty
        /// strings on a new connection.
        /// </summary>
        public string Url { get; set; } = string.Empty;
        public string Username { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;
        public bool KeepAlive { get; set; } = false;
        public string Token { get; set; } = string.Empty;
        /// <summary>
        /// The Base API URL. This should always just be a combination of the URL and the api resource path.
        /// </summary>
        public Uri ApiBaseUrl
        {
            get
            {
                // Trailing slashes are trimmed before appending, so a Url ending in store/ or
                // store// gives store/rest; an empty or relative Url makes the Uri constructor
                // throw.
                return new Uri(Url.TrimEnd(new char[] { '/' }) + "/rest");
            }
        }

        #endregion Public Properties

        #region Concrete Members

        /// <summary>
        /// Throws a ConnectionException instead of returning a client when Url or Token is empty.
        /// </summary>
        public MagentoV2ApiClient Connect()
        {
            if (IsValid())
            {
                return new MagentoV2ApiClient(this);
            }
            else
            {
                throw new ConnectionException("The connection to Magento is not valid. Please ensure you have provided all of the required information.", this);
            }
        }

        public bool IsValid()
        {
            // Username and Password are not checked; a stored Token is enough.
            return (!string.IsNullOrEmpty(Url) && !string.IsNullOrEmpty(Token));

        }

        public void RefreshToken(string username, string password)
        {
            // Cleared first, so a failed refresh leaves the connection invalid until a token is
            // stored again.
            Token = null;

            MagentoV2ApiClient client = new MagentoV2ApiClient(this);
            client.TestConnection = true;

            RestSharp.RestRequest request = new RestSharp.RestRequest()
            {
                Resource = "integration/admin/token",
                Method = RestSharp.Method.Post
            };

            UserCredentials credentials = new UserCredentials()
            {
                username = username,
                password = password
            };

            // The credentials object is sent as the JSON body of the POST; a non-200 status or a
            // non-JSON content type throws.
            var response = client.Execute(request.AddJsonBody(credentials));
            if (response.StatusCode == HttpStatusCode.OK)
            {
                if (response.ContentType.Contains("json"))
                {
                    // For some reason we are not always getting the body back as json. We are now
                    // checking for the different data types so we can handle them appropriately.
                    JToken result = JToken.Parse(response.Content);
                    // A bare JSON string such as "abc" parses to a JValue and is used directly; an
                    // object body is read through its token property.
                    if (result is JValue)
                    {
                        Token = ((JValue)result).Value.ToString();
                    }
                    else
                    {
                        Token = result[key: "token"].ToString();
                    }
                }
                else
                {
                    throw new Exception(string.Format("An unexpected response containing data of the type {0} was received when trying to generate the access token.", response.ContentType));
                }
            }
            else
            {
                throw new Exception(string.Format("The website responded with status code {0} ({1}) when trying to generate the access token", (int)response.StatusCode, response.StatusDescription));
            }
        }

        /// <summary>
        /// Returns false with a message instead of throwing: missing settings, a 401, any other
        /// non-200 status and any exception each give their own errorMsg.
        /// </summary>
        public override bool TestConnection(out string errorMsg)
        {
            errorMsg = string.Empty;
            bool success = false;

            try
            {
                if (IsValid())
                {
                    MagentoV2ApiClient client = this.Connect();
                    SearchCriteria searchCriteria = new SearchCriteria()
                    {
                        current_page = 1,
                        page_size = 1
                    };

                    MagentoRestRequest request = new MagentoRestRequest();
                    request.Resource = "orders";
                    request.AddSearchCriteria(searchCriteria);

                    client.TestConnection = true;
                    var response = client.Execute<ListResponse<SalesOrder>>(request);
                    // A 401 is reported as an access problem; other non-200 statuses pass the
                    // response body back as the message.
                    if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                    {
                        errorMsg = "The user credentials/access token in use could not be validated, this may be due to not having access to the orders resource";
                        success = false;
                    }
                    else if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        success = true;
                    }
                    else
                    {
                        errorMsg = response.Content;
                        success = false;
                    }
                    client.TestConnection = false;
                }
                else
                {
                    errorMsg = "You must enter the URL and generate a token.";
                    success = false;
                }
            }
            catch (Exception ex)
            {
                // An exception from Connect or from the request is logged only when RunTime.CanLog
                // is true, and success stays false.
                if (RunTime.CanLog)
                    RunTime.ActiveWorkflow.Log.Error(ex);
                errorMsg = "Unable to connect to Magento, please check the URL, User and Password.";
            }

            return success;
        }

        /// <summary>
        /// Two connections are equal only when all five stored fields match; an instance of a
        /// derived type can still compare equal, because of the is check.
        /// </summary>
        public override bool Equals(object obj)
        {
            //Check for null and compare run-time types.
            if ((obj == null) || !(obj is MagentoV2Connection))
                return false;
            MagentoV2Connection other = (MagentoV2Connection)obj;
            return (other.Url == this.Url &&
                    other.Username == this.Username &&
                    other.Password == this.Password &&
                    other.KeepAlive == this.KeepAlive &&
                    other.Token == this.Token);
        }

        public override int GetHashCode()
        {
            // Hashing Url alone stays consistent with Equals, since equal connections share a Url;
            // a null Url hashes to 0.
            return (this.Url != null ? this.Url.GetHashCode() : 0);
        }

        #endregion Concrete Members
    }

}
