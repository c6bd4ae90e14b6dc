/*
 * Defines Shopify connections that build the store's admin API base URL and add credentials to
 * each REST request. Opening validates the settings, then makes a trial shop request through a new
 * ShopifyRestApiClient, and keeps that client only if a shop comes back. IsOpen follows Client,
 * and Close drops it. The two concrete connections differ only in credentials: one sends an access
 * token header, and the other sends Basic credentials built from an API key and password.
 */
using Newtonsoft.Json.Linq;
using RestSharp;
using RestSharp.Authenticators;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Shopify.Api;
using Quaberia.Ecommerce.Shopify.Properties;

namespace ShopifyAPIAdapterLibrary
{
    public abstract class BaseShopifyConnection : PersistentConnection, IAuthenticator
    {
        /// <summary>
        /// True exactly while Open has stored a client; Close makes it false again.
        /// </summary>
        public override bool IsOpen => (Client != null);

        [XmlIgnore]
        [Browsable(false)]
        public ShopifyRestApiClient Client { get; private set; }

        public abstract string BaseUrl { get; }

        public abstract bool IsValid();

        protected override bool Open(out string message)
        {
            message = string.Empty;

            if (!IsValid())
            {
                message = "Some of the required information has not been provided in the Shopify connection.";
                return false;
            }

            // The client is built with this connection, and it is stored in Client only after the
            // trial request succeeds, so any failure below leaves the connection closed with a
            // message explaining why.
            ShopifyRestApiClient client = new ShopifyRestApiClient(this);

            try
            {
                // Requests a few shop fields as the check that the URL and credentials work; a
                // null response or a null shop counts as failure.
                var shop = client.StoreProperties.GetShop(new[] { "id", "name", "plan_name", "plan_display_name" })?.Shop;
                if (shop == null)
                {
                    message = "No store property information was returned by Shopify.";
                    return false;
                }
            }
            catch (Exception ex)
            {
                message = $"An error occurred when trying to obtain the store property information from Shopify: {ex.Message}";
                return false;
            }

            Client = client;
            return true;
        }

        public override void Close()
        {
            Client = null;
        }

        protected string BuildBaseUrl(string subdomain)
        {
            if (subdomain.Contains(".myshopify.com"))
            {
                subdomain = subdomain.Substring(0, subdomain.IndexOf(".myshopify.com"));
            }

            if (subdomain.StartsWith("https://"))
            {
                subdomain = subdomain.Substring(8);
            }

            if (subdomain.StartsWith("http://"))
            {
                subdomain = subdomain.Substring(7);
            }

            if (subdomain.StartsWith("www."))
            {
                subdomain = subdomain.Substring(4);
            }

            return $"https://{subdomain}.myshopify.com/admin/api";
        }

        public abstract ValueTask Authenticate(RestClient client, RestRequest request);
    }

    [ConnectionEditor(typeof(GenericConnectionEditor), "Please enter your subdomain and the admin API access token from your custom app", typeof(Resources), nameof(Resources.ShopifyLogo))]
    [ConnectionHidden(true)]
    [ConnectionTypeName("Shopify Legacy (Custom App)")]
    [HelpLink("shopify/connection.html")]
    public class ShopifyCustomAppConnection : BaseShopifyConnection
    {
        #region Connection Properties

        [DisplayName("Subdomain")]
        [Description("Enter the subdomain for your Shopify store (this can be found within your Shopify admin URL, e.g. https://<subdomain>.myshopify.com).")]
        public string Subdomain { get; set; }

        [DisplayName("Admin API Access Token")]
        [Description("Enter the Admin API Access Token that was generated after installing your custom app on Shopify.")]
        [PasswordPropertyText(true)]
        public string AccessToken { get; set; }

        #endregion

        public override string BaseUrl => BuildBaseUrl(Subdomain);

        public ShopifyCustomAppConnection()
        {
            Subdomain = string.Empty;
            AccessToken = string.Empty;
        }

        /// <summary>
        /// Both the subdomain and the token are required before Open will try a request.
        /// </summary>
        public override bool IsValid() => !string.IsNullOrEmpty(Subdomain) && !string.IsNullOrEmpty(AccessToken);

        public override ValueTask Authenticate(RestClient client, RestRequest request)
        {
            // The header is added synchronously, so a completed ValueTask is returned.
            request.AddHeader("X-Shopify-Access-Token", AccessToken);
            return default;
        }
    }

    [ConnectionEditor(typeof(GenericConnectionEditor), "Please enter your subdomain, and the API Key and API Password from your private app", typeof(Resources), nameof(Resources.ShopifyLogo))]
    [ConnectionHidden(true)]
    [ConnectionTypeName("Shopify Legacy (Private App)")]
    [HelpLink("shopify/connection.html")]
    public class ShopifyConnection : BaseShopifyConnection
    {
        #region Connection Properties

        [DisplayName("Subdomain")]
        [Description("Enter the subdomain for your Shopify store (this can be found within your Shopify admin URL, e.g. https://<subdomain>.myshopify.com).")]
        [WorkflowVariableKey("SHOPIFY.ShopName")]
        public string ShopName { get; set; }

        [DisplayName("API Key")]
        [Description("Enter the API key that was generated after creating your private app on Shopify.")]
        public string ApiKey { get; set; }

        [DisplayName("API Secret Key")]
        [Description("Enter the API secret key that was generated after creating your private app on Shopify.")]
        [PasswordPropertyText(true)]
        public string ApiPassword { get; set; }

        #endregion

        public override string BaseUrl => BuildBaseUrl(ShopName);

        public ShopifyConnection()
        {
            ShopName = string.Empty;
            ApiKey = string.Empty;
            ApiPassword = string.Empty;
        }

        public override bool IsValid() => !string.IsNullOrEmpty(ShopName) && !string.IsNullOrEmpty(ApiKey) && !string.IsNullOrEmpty(ApiPassword);

        public override ValueTask Authenticate(RestClient client, RestRequest request)
        {
            // Basic credentials are the key and password joined by a colon and passed through the
            // Base64Encode extension.
            string combined = ApiKey + ":" + ApiPassword;
            request.AddHeader("Authorization", "Basic " + combined.Base64Encode());
            return default;
        }

        /// <summary>
        /// Equality compares all three credential settings, while the hash uses only ShopName;
        /// equal connections therefore share a hash, and a null ShopName hashes to 0.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is ShopifyConnection))
            {
                return false;
            }

            var compare = (ShopifyConnection)obj;
            return (compare.ShopName == ShopName &&
                    compare.ApiKey == ApiKey &&
                    compare.ApiPassword == ApiPassword);
        }

        public override int GetHashCode()
        {
            if (ShopName == null)
            {
                return 0;
            }

            return ShopName.GetHashCode();
        }
    }
}
