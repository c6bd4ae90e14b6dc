/*
 * Adds an HTTP Basic Authorization header, built from a username and password, to each request it
 * is asked to authenticate.
 */
using RestSharp;
using RestSharp.Authenticators;
using System;
using System.Text;
using System.Threading.Tasks;

namespace Quaberia.SAAS.DPD.APIClient
{
    public class DPDAuthenticator : IAuthenticator
    {
        private string _username;
        private string _password;

        public DPDAuthenticator(string username, string password)
        {
            var thisUsername = username;
            var thisPassword = password;
            _username = thisUsername;
            _password = thisPassword;
        }

        public void Authenticate(RestClient client, RestRequest request)
        {
            request.AddHeader("Authorization", "Basic " + Base64Encode(_username, _password));            
        }

        private static string Base64Encode(string username, string password)
        {
            // Example: "user" and "pw" become "user:pw", encoded as "dXNlcjpwdw=="; a null
            // username or password is joined as empty text.
            var base64EncodedBytes = System.Text.Encoding.UTF8.GetBytes(username + ":" + password);
            return System.Convert.ToBase64String(base64EncodedBytes);
        }

        ValueTask IAuthenticator.Authenticate(RestClient client, RestRequest request)
        {
            Authenticate(client, request);
            // The header is added synchronously, so an already completed ValueTask is returned.
            return default(ValueTask);
        }
    }
}
