using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.SAAS.ShipStation;
using System.ComponentModel;
using Quaberia.SAAS.ShipStation.Client;
using Quaberia.SAAS.ShipStation.Properties;

namespace Quaberia.SAAS.ShipStation
{
    /// <summary>
    ///     Stores the connection details for the ShipStation API.
    /// </summary>
    [ConnectionTypeName("ShipStation")]
    [ConnectionEditor(typeof(GenericConnectionEditor), "Please enter your API key and API Secret", typeof(Resources), "ShipStationLogo")]
    [HelpLink("https://docs.example/workflow/documentation/shipstation/connection.html")]
    public class ShipStationConnection : Connection
    {
        /// <summary>
        ///     The ShipStation API key. Generated and entered when requesting
        ///     an API account.
        /// </summary>
        [DisplayName("API Key")]
        public string ApiKey { get; set; }

        /// <summary>
        ///     The ShipStation API secret. Generated and entered when requesting
        ///     an API account.
        /// </summary>
        [DisplayName("API Secret")]
        public string ApiSecret { get; set; }

        /// <summary>
        /// Returns false with a message before any network call when either credential is null or
        /// empty; otherwise the login check against the API decides and supplies the message.
        /// </summary>
        public override bool TestConnection(out string errorMsg)
        {
            if (string.IsNullOrEmpty(ApiKey) || string.IsNullOrEmpty(ApiSecret))
            {
                errorMsg = "The API Key and API secret are required to connect to ShipStation";
                return false;
            }

            // errorMsg is filled by the client here, so this method always assigns it on every
            // path as the out parameter requires.
            return ApiClient.CheckLogin(ApiKey, ApiSecret, out errorMsg);
        }
    }
}
