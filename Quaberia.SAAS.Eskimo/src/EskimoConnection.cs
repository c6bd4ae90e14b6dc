/*
 * Holds Eskimo credentials and the access token obtained from them. Open validates the username
 * and password, requests a token and records its expiry, and IsOpen stays true until that expiry
 * passes. The export tasks read Token.AccessToken from this object to build their API clients.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.SAAS.Eskimo.Api;
using Quaberia.SAAS.Eskimo.Api.Clients;
using Quaberia.SAAS.Eskimo.Objects;
using Quaberia.SAAS.Eskimo.Properties;

namespace Quaberia.SAAS.Eskimo
{
    [Serializable]
    [ConnectionTypeName("Eskimo")]
    [ConnectionEditor(typeof(GenericConnectionEditor), "Please enter your username and password", typeof(Resources), nameof(Resources.EskimoLogo))]
    public class EskimoConnection : PersistentConnection
    {
        /// <summary>
        /// The username to connect to the website with.
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// The password to connect to the website with.
        /// </summary>
        [PasswordPropertyText(true)]
        public string Password { get; set; }

        /// <summary>
        /// Gets the expiry date of the connection.
        /// </summary>
        [Browsable(false)]
        public DateTime Expires { get; set; }

        /// <summary>
        /// The authorization token.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public Token Token { get; set; }

        /// <inheritdoc />
        [Browsable(false)]
        public override bool IsOpen
        {
            // Test if not expired.
            get => DateTime.Now < Expires;
        }

        /// <inheritdoc />
        public EskimoConnection()
        {
        }

        /// <inheritdoc />
        public override void Close()
        {
        }

        /// <inheritdoc />
        protected override bool Open(out string message)
        {
            message = "";
            // Both credentials must be non-empty, and this check runs before any request is made.
            if (string.IsNullOrEmpty(Username) || string.IsNullOrEmpty(Password))
            {
                message = "Please specify both a username and password.";
                return false;
            }

            try
            {
                var authorizationClient = new EskimoAuthorizationClient(null);

                // Token is excluded from XML serialization, unlike Expires, so it exists only in
                // memory.
                Token = authorizationClient.GetToken(Username, Password, "password");
                // Parsed with the current culture's rules; a string it cannot read throws and is
                // reported through the general catch below as a failed open.
                Expires = DateTime.Parse(Token.Expires);
            }
            catch (EskimoApiException ex)
            {
                // Any failure becomes a false return carrying the exception message, so callers of
                // Open never see the exception itself.
                message = ex.Message;
                return false;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return false;
            }

            return true;
        }
    }
}
