using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.CRM.MagneticHQ.UI;
using Quaberia.CRM.MagneticHQ.Objects;
using Quaberia.Internet.Http;

namespace Quaberia.CRM.MagneticHQ
{
    /// <summary>
    /// This module is used to configure the connection settings for our Magnetic HQ connection.
    /// </summary>
    [Serializable]
    [ConnectionTypeName("Magnetic HQ")]
    [ConnectionEditor(typeof(MagneticHQConnectionEditor))]
    [HelpLink("magnetichq/connection.html")]
    public class MagneticHQConnection : Core.Connections.Connection
	{
        /// <summary>
        /// The API Token assigned by Magnetic HQ.
        /// </summary>
        [DisplayName("API Token")]
        [Description("The API Token assigned to you by Magnetic HQ.")]
        public string APIToken { get; set; }

        /// <summary>
        /// The Magnetic HQ web client.
        /// </summary>
        [XmlIgnore]
        public QuaberiaWebClient MagneticHQClient;

        /// <summary>
        /// Tests the connection to Magnetic HQ based on the supplied credentials.
        /// </summary>
        /// <param name="errorMsg">An error message if so required.</param>
        /// <returns>True or false.</returns>
        public override bool TestConnection(out string errorMsg)
        {
            // Left empty on success. Exceptions from the login call are not caught here but go to
            // the caller.
            errorMsg = string.Empty;

            // We must have the supplied Api Token to continue.

            if (!string.IsNullOrEmpty(APIToken))
            {
                // Lets test the connection using the api login api call.

                string restUrl = $"https://app.magnetichq.com/Magnetic/rest/coreAPI/login?token={APIToken}";

                // The client is rebuilt on every test, so each run gets a fresh client with fresh
                // headers.
                MagneticHQClient = new QuaberiaWebClient(restUrl, 100000);

                User response = JsonConvert.DeserializeObject<User>(MagneticHQClient.DownloadString(restUrl));

                // The login counts as valid only when it returns a positive id and an email
                // address.
                return response.Id > 0 && !string.IsNullOrEmpty(response.Email);
            }
            else
            {
                errorMsg = "Please ensure you have provided your API Token";
            }

            return false;
        }
    }
}
