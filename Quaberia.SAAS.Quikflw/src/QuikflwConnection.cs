/*
 * Connection settings for the Zigaflow API: an environment choice and an API key, from which the
 * base URL and a Base64 form of the key are derived. TestConnection first checks that a key is
 * present, then makes a real tax-code request through a fresh QuikflwApiClient whose log discards
 * output. The editor, help-link and type-name attributes bind the class into the host's connection
 * editor.
 */
using RestSharp;
using System;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Text;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Interfaces;
using Quaberia.SAAS.Quikflw.Client;
using Quaberia.SAAS.Quikflw.Objects;
using static System.Net.WebRequestMethods;

namespace Quaberia.SAAS.Quikflw
{
    [Serializable]
    [ConnectionTypeName("Zigaflow")]
    [ConnectionEditor(typeof(GenericConnectionEditor), "Please enter your Zigaflow API Key", typeof(Quaberia.SAAS.Quikflw.Properties.Resources), nameof(Quaberia.SAAS.Quikflw.Properties.Resources.ZigaflowLogo))]
    [HelpLink("https://docs.vendor.example/workflow/documentation/zigaflow/connection.html")]
    public class QuikflwConnection : Quaberia.Core.Connections.Connection
    {
        [DisplayName("Environment")]
        public QuikflwEnvironment Environment { get; set; }

        [DisplayName("API Key")]
        [Description("The Application Token setup within your Zigaflow account.")]
        public string ApiKey { get; set; }

        /// <summary>
        /// ASCII-encodes the key and then Base64-encodes the bytes; for example, key "abc" gives
        /// "YWJj". Non-ASCII characters become '?' before encoding, and a null ApiKey makes
        /// GetBytes throw.
        /// </summary>
        [Browsable(false)]
        public string Base64ApiKey => Convert.ToBase64String(Encoding.ASCII.GetBytes(ApiKey));

        [Browsable(false)]
        public string Url
        {
            get
            {
                // Only Live selects the production host; any other environment value selects the
                // sandbox host.
                return (Environment.Equals(QuikflwEnvironment.Live)) ? "https://api.quikflw.com/v1/" : "https://api.sandbox.quikflw.com/v1/";
            }
        }
        
        public QuikflwConnection()
        {
            Environment = QuikflwEnvironment.Live;
            ApiKey = string.Empty;
        }

        /// <summary>
        /// Returns true once the tax-code request returns without throwing. The response is not
        /// examined, and exceptions from that call are not caught here. With a missing key, no
        /// request is made and errorMsg explains why.
        /// </summary>
        public override bool TestConnection(out string errorMsg)
        {
            errorMsg = string.Empty;
            var validConnection = false;

            if (IsValid())
            {
                var api = new QuikflwApiClient(this, new QuikflwJsonSerializer(), new Core.Log.NullLog());
                var response = api.TaxCodes.GetListOfTaxCodes();
                validConnection = true;
            }
            else
            {
                errorMsg = "Zigaflow connection is invalid, please provide your Zigaflow API Key.";
            }

            return validConnection;
        }

        private bool IsValid()
        {
            // Null or empty counts as invalid, while a whitespace-only key passes this check.
            return (!string.IsNullOrEmpty(ApiKey)) ? true : false;
        }
    }
}
