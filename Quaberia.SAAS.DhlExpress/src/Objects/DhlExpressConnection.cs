/*
 * Stores the username, password and environment for the carrier API, and its attributes present
 * them in the connection editor. ApiUrl derives the base address from the environment, and IsValid
 * checks only that both credentials are non-empty. TestConnection proves the settings by sending
 * one tracking request and reading the outcome.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.SAAS.DhlExpress.Properties;

namespace Quaberia.SAAS.DhlExpress.Objects
{
    [ConnectionTypeName("DHL Express")]
    [ConnectionEditor(typeof(GenericConnectionEditor), "Please enter your DHL Express API details", typeof(Resources), "DhlLogo")]
    public class DhlExpressConnection : Connection
    {
        #region Properties

        [DisplayName("API Username")]
        [Description("Enter your DHL Express API username")]
        public string Username { get; set; }

        [DisplayName("API Password")]
        [Description("Enter your DHL Express API password")]
        [PasswordPropertyText(true)]
        public string Password { get; set; }

        [DisplayName("Environment")]
        [Description("Select the environment you would like to connect to")]
        [PasswordPropertyText(true)]
        public EnvironmentEnum Environment { get; set; }

        /// <summary>
        /// Only Production selects the live base address; every other EnvironmentEnum value selects
        /// the test address.
        /// </summary>
        public string ApiUrl => Environment == EnvironmentEnum.Production ? "https://express.api.dhl.com/mydhlapi" : "https://express.api.dhl.com/mydhlapi/test";

        #endregion

        #region Public Methods

        public bool IsValid()
        {
            return !String.IsNullOrEmpty(Username) && !String.IsNullOrEmpty(Password);
        }

        #endregion

        #region Connection Members

        public override bool TestConnection(out string errorMsg)
        {
            var client = new Api.DhlExpressApiClient(this);

            if (!IsValid())
            {
                errorMsg = "The DHL Express connection is invalid. Please ensure both a API Username and API Password are provided.";
                return false;
            }
            
            try
            {
                // A fixed tracking number serves as a probe, so any response that returns without
                // an exception counts as a working connection, whatever it contains.
                var response = client.Tracking.TrackShipments(new List<string>(new [] { "1010101010" }));
                errorMsg = String.Empty;
                return true;
            }
            catch (Exception ex)
            {
                // Check if the error was that the tracking number was not found. if so the API connection is fine.
                if (ex.Message.ToLower().Contains("no shipments found"))
                {
                    errorMsg = String.Empty;
                    return true;
                }
                
                // Any other exception fails the test, and its message is shown as the reason.
                errorMsg = ex.Message;
                return false;
            }
        }

        #endregion
    }
}
