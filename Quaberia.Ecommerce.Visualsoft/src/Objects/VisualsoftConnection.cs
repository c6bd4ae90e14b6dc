/*
 * Stores the settings used to reach the Visualsoft service and checks them with a live call. The
 * constructor sets every setting to an empty string, so none of them starts null. TestConnection
 * builds an API client from this object and runs a small order query. It turns either the errors
 * that come back or a thrown exception into the message it hands back, and returns true only when
 * neither occurs.
 */
using System;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Ecommerce.Visualsoft.Client;

namespace Quaberia.Ecommerce.Visualsoft.Objects
{
    [ConnectionTypeName("Visualsoft")]
    [ConnectionEditor(typeof(GenericConnectionEditor), "Please enter your Visualsoft URL, Client ID, Username and Password",
    typeof(Properties.Resources), "visualsoft_logo")]
    [HelpLink("https://docs.example/workflow/documentation/visualsoft/connection.html")]
    public class VisualsoftConnection : Connection
    {
        [System.ComponentModel.DisplayName("URL")]
        public string Url { get; set; }

        [System.ComponentModel.DisplayName("Client ID")]
        public string ClientId { get; set; }

        public string Username { get; set; }

        /// <summary>
        /// Masked in property editors. The two basic-auth properties below are a separate
        /// credential pair, kept apart from Username and Password.
        /// </summary>
        [System.ComponentModel.PasswordPropertyText(true)]
        public string Password { get; set; }

        [System.ComponentModel.DisplayName("HTTP Basic Auth Username")]
        public string BasicAuthUsername { get; set; }

        [System.ComponentModel.DisplayName("HTTP Basic Auth Password")]
        [System.ComponentModel.PasswordPropertyText(true)]
        public string BasicAuthPassword { get; set; }

        public VisualsoftConnection() : base()
        {
            Url = string.Empty;
            ClientId = string.Empty;
            Username = string.Empty;
            Password = string.Empty;
            BasicAuthUsername = string.Empty;
            BasicAuthPassword = string.Empty;
        }

        public override bool TestConnection(out string message)
        {
            bool success = false;
            message = string.Empty;

            try
            {
                VisualsoftApiClient client = new VisualsoftApiClient(this, 100);
                // Queries orders from the last five minutes. The orders returned are ignored, and
                // only the Errors collection decides the outcome.
                VisualsoftResponse<WebOrderList> resp = client.GetOrdersByDateRange(DateTime.Now.AddMinutes(-5), DateTime.Now, true, 1, 0);

                // A null or empty Errors list counts as success. Otherwise every error message is
                // joined into the message, one per line.
                if (resp.Errors != null && resp.Errors.Count > 0)
                {
                    message = string.Join(Environment.NewLine, resp.Errors.Select(e => e.Message));
                }
                else
                {
                    message = "Successfully connected to Visualsoft";
                    success = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one thrown while building the client, becomes a failed
                // test carrying its message instead of propagating to the caller.
                message = ex.Message;
            }

            return success;
        }
    }
}
