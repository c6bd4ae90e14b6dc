using System;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Ecommerce.BigCommerceV3.ApiClient;
using Quaberia.Ecommerce.BigCommerceV3.Objects;
using Quaberia.Ecommerce.BigCommerceV3.Properties;

namespace Quaberia.Ecommerce.BigCommerceV3
{
    /// <summary>
    /// Stores the connection settings required to connect to BigCommerce.
    /// </summary>
    [SerializableAttribute]
    [ConnectionTypeName(Consts.ConnectorName)]
    [ConnectionEditor(typeof(GenericConnectionEditor), "Please enter your Username, API Token, API URL", typeof(Resources), "bcLogo")]
    [HelpLink("bigcommerce-v3/connection.html")]
    public class BigCommerceV3Connection : Connection
    {
        /// <summary>
        /// Used as the {0} of Api.BaseUrlFormat to build the store's API root.
        /// </summary>
        [DisplayName("Store Hash")]
        public string StoreHash { get; set; }

        [DisplayName("Client ID")]
        public string ClientId { get; set; }

        [DisplayName("Access Token")]
        [PasswordPropertyText(true)]
        public string AccessToken { get; set; }

        /// <summary>
        /// Empty strings rather than null, so TestConnection's IsNullOrEmpty checks report the
        /// first missing setting.
        /// </summary>
        public BigCommerceV3Connection()
        {
            this.StoreHash = string.Empty;
            this.ClientId = string.Empty;
            this.AccessToken = string.Empty;
        }

        /// <summary>
        /// Tests the connection to BigCommerce and returns whether it was successful or not.
        /// Note: the "output" parameter should be used to return an error message if the function returns false in non-fatal cases
        /// </summary>
        /// <param name="errorMsg">Contains any string output from the function</param>
        /// <returns>True if connection successful, otherwise false.</returns>
        public override bool TestConnection(out string errorMsg)
        {
            errorMsg = string.Empty;

            var success = false;
            // Checks run in this order, so only the first missing setting is reported.
            if (string.IsNullOrEmpty(this.StoreHash))
            {
                errorMsg = "Your store hash must be provided.";
            }
            else if (string.IsNullOrEmpty(this.ClientId))
            {
                errorMsg = "Your client ID must be provided.";
            }
            else if (string.IsNullOrEmpty(this.AccessToken))
            {
                errorMsg = "Your access token must be provided.";
            }
            else
            {
                try
                {
                    // Test the connection by making an api call to get order statuses (should be some present from any store).
                    var client = new BigCommerceApiClient(this);
                    // Any authenticated call proves the credentials; the result is never read, and
                    // only a thrown exception counts as failure.
                    var results = client.Get<ApiResponseV2Array<OrderStatus>>(Consts.Api.OrderStatuses, null);
                    success = true;
                }
                catch (Exception e)
                {
                    // Every failure, including network and auth errors, is reported through
                    // errorMsg instead of being thrown.
                    errorMsg = string.Format("Failed to log in to BigCommerce: {0}", e.Message);
                }
            }

            return success;
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is BigCommerceV3Connection))
            {
                return false;
            }

            var connection = (BigCommerceV3Connection)obj;

            // Two connections are equal only when all three credentials match.
            return connection.StoreHash == this.StoreHash && connection.AccessToken == this.AccessToken && connection.ClientId == this.ClientId;
        }

        public override int GetHashCode()
        {
            // The hash uses only StoreHash, so connections equal under Equals always share a hash
            // code.
            if (this.StoreHash == null)
            {
                return 0;
            }

            return this.StoreHash.GetHashCode();
        }
    }
}
