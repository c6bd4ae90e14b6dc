/*
 * Holds the persisted webCRM application token and exchanges it for a session access token when
 * opened. Open checks that the application token is present, calls the auth login API through an
 * ApiClient built on this same connection, and stores the returned access token. IsOpen reports
 * whether that token is non-empty, and Close clears it. The access token is excluded from XML and
 * JSON serialisation and hidden from the property grid, so a loaded connection starts closed.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Quaberia.CRM.webCRM.Api;
using Quaberia.CRM.webCRM.Model;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Newtonsoft.Json;
using System.Security.Cryptography;

namespace Quaberia.CRM.webCRM
{
    [Serializable]
    [ConnectionTypeName(Consts.Connector)]
    [ConnectionEditor(typeof(GenericConnectionEditor), "Please enter your webCRM Application Token")]
    [HelpLink(Consts.HelpLink.Connection)]
    public class webCRMConnection : PersistentConnection
    {
        [DisplayName("Application Token")]
        [PasswordPropertyText(true)]
        [Description("The Application Token setup within your webCRM account.")]
        public string ApplicationToken { get; set; }

        public override bool IsOpen
        {
            get
            {
                return !string.IsNullOrEmpty(this.Token);
            }
        }

        [XmlIgnore]
        [JsonIgnore]
        [Browsable(false)]
        public string Token { get; private set; }

        public override void Close()
        {
            this.Token = string.Empty;
        }

        protected override bool Open(out string message)
        {
            if (IsValid())
            {
                // The ApiClient is built before Token exists, so this login request is made while
                // IsOpen is still false.
                var webCRM = new AuthApi(new Client.ApiClient(this));
                var response = webCRM.AuthApiLoginPost(ApplicationToken);
                // On an error response, Token keeps its previous value and the API's error
                // description becomes the message.
                if (response.IsError)
                {
                    message = response.ErrorDescription;
                    return false;
                }
                else
                {
                    this.Token = response.AccessToken;
                    message = "Successfully connected to webCRM";
                }               
                return true;
            }
            else
            {
                message = Consts.Error.ConnectionInvalid;
                return false;
            }
        }

        private bool IsValid()
        {
            return !string.IsNullOrEmpty(ApplicationToken);
        }
    }
}
