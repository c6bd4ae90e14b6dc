/*
 * Holds the email and password for the Shiptheory API and exchanges them for an authentication
 * token, which is cached with a local expiry time. Open checks the credentials, asks
 * AuthenticationTokenHelper for a token and stores it. IsOpen reports whether a cached token is
 * still present and unexpired. GetAuthenticationToken reopens on demand once the token has expired
 * or been cleared by Close, so callers can ask for a token at any time.
 */
using System;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.SAAS.Shiptheory.Helpers;
using Quaberia.SAAS.Shiptheory.Properties;

namespace Quaberia.SAAS.Shiptheory
{
    [ConnectionTypeName("Shiptheory")]
    [ConnectionEditor(typeof(GenericConnectionEditor), "Please enter your email and password", typeof(Resources), nameof(Resources.ShiptheoryLogo))]
    [HelpLink("shiptheory/connection.html")]
    public class ShiptheoryConnection : PersistentConnection
    {
        public string Email { get; set; }

        [PasswordPropertyText(true)]
        public string Password { get; set; }

        internal string AuthenticationToken { get; private set; }

        internal DateTime AuthenticationTokenExpiry { get; private set; }

        public override bool IsOpen
        {
            get
            {
                // Close clears only the token and leaves the expiry in place, so the empty check
                // is what makes a closed connection report as not open.
                return !string.IsNullOrEmpty(AuthenticationToken) && AuthenticationTokenExpiry > DateTime.Now;
            }
        }

        protected override bool Open(out string message)
        {
            if (string.IsNullOrEmpty(Email))
            {
                message = "You must provide an email address";
                return false;
            }

            if (string.IsNullOrEmpty(Password))
            {
                message = "You must provide a password";
                return false;
            }

            var response = AuthenticationTokenHelper.GetAuthenticationToken(Email, Password);
            // A null Success counts as failure, and a successful response without a token is
            // rejected as well.
            if ((response.Success ?? false) && !string.IsNullOrEmpty(response.Data?.Token))
            {
                AuthenticationToken       = response.Data.Token;
                // The token is treated as valid for 55 minutes from receipt. After that IsOpen
                // turns false and the next GetAuthenticationToken call fetches a new token.
                AuthenticationTokenExpiry = DateTime.Now.AddMinutes(55);
                message                   = $"Successfully obtained an authentication token from Shiptheory";
                return true;
            }

            message = "The Shiptheory API did not return an authentication token";
            return false;
        }

        internal string GetAuthenticationToken()
        {
            if (!IsOpen)
            {
                if (!Open(out var message))
                {
                    throw new Exception(message);
                }
            }

            return AuthenticationToken;
        }

        public override void Close()
        {
            AuthenticationToken = null;
        }
    }
}
