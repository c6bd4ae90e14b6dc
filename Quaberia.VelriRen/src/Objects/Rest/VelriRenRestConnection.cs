using System;
using System.ComponentModel;
using Quaberia.VelriRen.Properties;
using Quaberia.VelriRen.RestApiClient;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;

namespace Quaberia.VelriRen.Objects.Rest {
    /// <summary>
    /// The VelriRen Rest connection contains settings and information related to the VelriRen Rest API.
    /// </summary>
    [ConnectionTypeName("VelriRen")]
    [ConnectionEditor(typeof(GenericConnectionEditor), "Please enter the details for your VelriRen company name and API keys.", typeof(Resources), "VelriRen_logo")]
    [HelpLink("velriren/connection.html")]
    public class VelriRenRestConnection : Connection {

        /// <summary>
        /// The VelriRen Site for this connection.
        /// </summary>
        /// <example>api-na.myvelriren.net, staging.velrirendev.com, google.com</example>
        public string Site { get; set; }

        /// <summary>
        /// The VelriRen Company for this connection.
        /// </summary>
        /// <example>sampleCompany</example>
        public string Company { get; set; }

        /// <summary>
        /// The VelriRen Public Key for this connection.
        /// </summary>
        [DisplayName("Public Key")]
        public string PublicKey { get; set; }

        /// <summary>
        /// The VelriRen Private Key for this connection.
        /// </summary>
        [DisplayName("Private Key")]
        [PasswordPropertyText(true)]
        public string PrivateKey { get; set; }

        /// <summary>
        /// The VelriRen Rest API Version being used.
        /// </summary>
        [DefaultValues("3.0.0")]
        public string Version { get; set; }

        /// <summary>
        /// The timeout (in milliseconds) to use when requests are sent via the API.
        /// </summary>
        [DisplayName("Timeout (Milliseconds)")]
        public int Timeout { get; set; }

        /// <summary>
        /// Sets the version to 2019.1 although the attribute advertises 3.0.0; Upgrade relies on
        /// old saved settings still holding 3.0.0.
        /// </summary>
        public VelriRenRestConnection() {
            this.Site = string.Empty;
            this.Company = string.Empty;
            this.PublicKey = string.Empty;
            this.PrivateKey = string.Empty;
            this.Version = "2019.1";
            // Timeout is in milliseconds: 180000 is three minutes.
            this.Timeout = 180000;
        }

        /// <summary>
        /// Determines if this connection is valid.
        /// </summary>
        /// <returns></returns>
        public bool IsValid() {
            // Valid only when site, company and both keys are non-empty; the values are not
            // otherwise checked.
            var isValid = false;

            if (!string.IsNullOrEmpty(this.Site) && !string.IsNullOrEmpty(this.Company)) {
                if (!string.IsNullOrEmpty(this.PublicKey) && !string.IsNullOrEmpty(this.PrivateKey)) {
                    isValid = true;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Overrides the base TestConnection method. This method tests the connection to determine if it is valid.
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public override bool TestConnection(out string message) {
            var isValid = false;

            // A connection with missing details is rejected before any network call is made.
            if (this.IsValid()) {
                try {
                    var client = new VelriRenRestClient(this);
                    // Counting companies is a cheap request that proves the site, company and keys
                    // are accepted.
                    client.Count<Company>();
                    message = "Successfully connected to VelriRen";
                    isValid = true;
                } catch (Exception connectionException) {
                    // Any failure is reported through the message and the method returns false
                    // instead of throwing.
                    message = connectionException.Message;
                }
            } else {
                message = "Required information is missing from the connection details entered.";
            }

            return isValid;
        }

        public override bool Upgrade(Version serializedVersion) {
            // Only settings saved before 2.26.0 that still hold 3.0.0 are rewritten; returning
            // true reports that a change was made.
            if (serializedVersion < new Version("2.26.0") && this.Version.Equals("3.0.0")) {
                this.Version = "2019.1";
                return true;
            }

            return false;
        }

    }
}
