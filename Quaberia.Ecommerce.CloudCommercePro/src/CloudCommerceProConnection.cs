/*
 * Holds the brand id, security hash and environment for Cloud Commerce Pro, and checks them.
 * TestConnection first confirms that both credentials are present, then asks the order service's
 * TestCredentials call to accept them. The task base calls it at the start of every run and fails
 * the task with the returned message when it reports false. The security hash is marked as
 * password text for the settings editor.
 */
using System;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiOrderService;
using Quaberia.Ecommerce.CloudCommercePro.Clients;
using Quaberia.Ecommerce.CloudCommercePro.UI;

namespace Quaberia.Ecommerce.CloudCommercePro
{
    [Quaberia.Core.Attributes.ConnectionTypeName("Cloud Commerce Pro")]
    [Serializable]
    [Quaberia.Core.Attributes.ConnectionEditor(typeof(Quaberia.Ecommerce.CloudCommercePro.UI.CloudCommerceProConnectionEditor))]
    [Quaberia.Core.Attributes.HelpLink("cloud-commerce-pro/connection.html")]
    public class CloudCommerceProConnection : Connection
    {
        #region Connection Settings

        [System.ComponentModel.DisplayName("Brand ID")]
        [System.ComponentModel.Description("The Brand ID supplied by your account manager at Cloud Commerce Pro. ")]
        public int? BrandID { get; set; }

        [System.ComponentModel.DisplayName("Environment")]
        [System.ComponentModel.Description("Connect to either the live or sandbox instance of the Cloud Commerce Pro API")]
        public EnvironmentType Environment { get; set; }

        [System.ComponentModel.DisplayName("Security Hash")]
        [System.ComponentModel.Description("The security hash supplied by your account manager at Cloud Commerce Pro. If you do not have this information please contact your Cloud Commerce Pro account manager.")]
        [System.ComponentModel.PasswordPropertyText(true)]
        public string SecurityHash { get; set; }

        #endregion

        #region Connection Implementation

        /// <summary>
        /// Live is the default environment for a new connection.
        /// </summary>
        public CloudCommerceProConnection()
        {
            Environment = EnvironmentType.Live;
        }

        public override bool TestConnection(out string errorMsg)
        {
            errorMsg = string.Empty;
            
            // Check all options are provided
            if (!this.BrandID.HasValue && string.IsNullOrEmpty(this.SecurityHash))
            {
                // When both values are missing they are reported together; otherwise each missing
                // value gets its own message. No request is sent until both are set.
                errorMsg = "Please enter your Brand ID and Security Hash. If you do not have this information please contact your Cloud Commerce Pro account manager.";
                return false;
            }
            else if (!this.BrandID.HasValue)
            {
                errorMsg = string.Format("Please enter your {0}. If you do not have this information please contact your Cloud Commerce Pro account manager.", "Brand ID");
                return false;
            }
            else if (string.IsNullOrEmpty(this.SecurityHash))
            {
                errorMsg = string.Format("Please enter your {0}. If you do not have this information please contact your Cloud Commerce Pro account manager.", "Security Hash");
                return false;
            }

            RequestObjectOfString request = new RequestObjectOfString();
            request.BrandID = this.BrandID.Value;
            // The brand id is sent twice: as the request's BrandID, and as text in its content.
            request.Content = this.BrandID.Value.ToString();
            request.SecurityHash = this.SecurityHash;

            // Do not use debug logging to prevent any sensitive information being logged.
            CloudCommerceProOrdersClient client = new CloudCommerceProOrdersClient("BasicHttpsBinding_ICCPApiOrderService", this.Environment, false);

            // A false Content becomes an error text of the form "level - message", which the task
            // base logs before failing the run.
            ResponseObjectOfBoolean response = client.TestCredentials(request);
            if (!response.Content)
            {
                errorMsg = string.Format("{0} - {1}", response.ErrorLevel, response.ErrorMessage);
                return false;
            }

            return true;
        }

        #endregion

        #region Enums

        /// <summary>
        /// Passed to the service clients along with their endpoint name.
        /// </summary>
        public enum EnvironmentType
        {
            Sandbox,
            Live
        }

        #endregion
    }
}
