/*
 * Stores an account name, username and password and turns them into a time-limited access token.
 * Open checks the three settings, asks AccessTokenHelper for a token and records when it expires.
 * IsOpen is true only while a token is held and its expiry is still ahead. GetAccessToken reopens
 * on demand, so callers get a new token after expiry, and Close drops the token so the next call
 * must authenticate again.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Zenoti.Api;
using Quaberia.SAAS.Zenoti.Properties;

#endregion

namespace Quaberia.SAAS.Zenoti.Objects
{
    #region Connection Attributes

    [ConnectionTypeName("Zenoti")]
    [ConnectionEditor(
        typeof(GenericConnectionEditor),
        "Enter your Zenoti API Key, as generated via Admin > Setup > API",
        typeof(Resources), nameof(Resources.ZenotiLogo))]
    [HelpLink("zenoti/connection.html")]
    #endregion
    [Serializable]
    public class ZenotiConnection : PersistentConnection
    {
        #region Properties

        [DisplayName("Account Name")]
        [Description(@"The account name of your organization. If the login URL is 'demo.zenoti.com', 'demo' is the account name.")]
        public string AccountName { get; set; }

        [Description(@"The username you log into Zenoti with.")]
        public string Username { get; set; }

        [Description(@"The password you log into Zenoti with.")]
        [PasswordPropertyText(true)]
        public string Password { get; set; }

        /// <summary>
        /// Set only by Open and cleared only by Close.
        /// </summary>
        internal string AccessToken { get; private set; }

        internal DateTime AccessTokenExpiry { get; private set; }

        /// <summary>
        /// Compares against local time, the same clock Open uses to compute the expiry.
        /// </summary>
        public override bool IsOpen => !string.IsNullOrEmpty(AccessToken)
                    && AccessTokenExpiry > DateTime.Now;
        #endregion

        #region Functions

        protected override bool Open(out string message)
        {
            if (string.IsNullOrEmpty(AccountName))
            {
                message = "You must provide an account name";
                return false;
            }

            if (string.IsNullOrEmpty(Username))
            {
                message = "You must provide a username";
                return false;
            }

            if (string.IsNullOrEmpty(Password))
            {
                message = "You must provide a password";
                return false;
            }

            // Taken before the request so the time the call takes is not added to the token's
            // life. A start time t with ExpiresIn 3600 gives an expiry of t + 3600 s, even if the
            // reply arrives seconds later.
            var retrievalStarted = DateTime.Now;

            var authResponse = AccessTokenHelper.GetAccessToken(AccountName, Username, Password);

            // Both a non-empty token and an expiry are required. A null response fails here
            // through the null-conditional checks instead of throwing.
            if (!string.IsNullOrEmpty(authResponse?.AccessToken) && authResponse?.ExpiresIn != null)
            {
                AccessToken = authResponse.AccessToken;
                AccessTokenExpiry = retrievalStarted.AddSeconds(authResponse.ExpiresIn.Value);

                message = "Successfully obtained an access token from Zenoti";

                return true;
            }

            message = "The Zenoti API did not return an access token and/or an expiry date";
            return false;
        }

        internal string GetAccessToken()
        {
            if (!IsOpen)
            {
                // A failed Open turns its message into an exception, so API callers see why
                // authentication failed.
                if (!Open(out var message))
                    throw new Exception(message);
            }

            return AccessToken;
        }

        public override void Close()
        {
            // Only the token is cleared. The old expiry stays, but IsOpen no longer depends on it
            // because it first requires a token.
            AccessToken = null;
        }
        #endregion
    }
}
