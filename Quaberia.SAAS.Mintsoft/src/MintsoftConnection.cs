using System;
using System.ComponentModel;
using RestSharp;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.SAAS.Mintsoft.API;
using Quaberia.SAAS.Mintsoft.UI;

namespace Quaberia.SAAS.Mintsoft
{
    /// <summary>
    /// Connection to the Mintsoft API, opened by signing in with the user's name and password for an
    /// API key; the key and its expiry are kept with the connection and shown by its editor.
    /// </summary>
    [ConnectionTypeName("Mintsoft")]
    [ConnectionEditor(typeof(MintsoftConnectionEditor))]
    public class MintsoftConnection : PersistentConnection
    {
        public string Username { get; set; }

        [PasswordPropertyText(true)]
        public string Password { get; set; }

        public string APIKey { get; set; }

        public DateTime? ExpiryDate { get; set; }

        public override bool IsOpen => !string.IsNullOrEmpty(APIKey) && ExpiryDate > DateTime.Now;

        protected override bool Open(out string message)
        {
            if (string.IsNullOrEmpty(Username) || string.IsNullOrEmpty(Password))
            {
                message = "You must provide a username and password";
                return false;
            }

            var request = new MintsoftRestRequest("/api/Auth", Method.Post);
            request.AddJsonBody(new { Username, Password });

            // A refused sign-in throws with the service's answer.
            var response = new MintsoftClient(this).Execute<string>(request);
            if (string.IsNullOrEmpty(response?.Data))
            {
                message = "The Mintsoft API did not return an API key";
                return false;
            }

            // A key is valid for a day from sign-in.
            APIKey = response.Data;
            ExpiryDate = DateTime.Now.AddHours(24);
            message = "Successfully obtained an API key from Mintsoft";
            return true;
        }

        public override void Close()
        {
            APIKey = null;
            ExpiryDate = null;
        }
    }
}
