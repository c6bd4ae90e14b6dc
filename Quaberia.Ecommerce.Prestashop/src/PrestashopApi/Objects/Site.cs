/*
 * Connection settings for a Prestashop site. The user enters a URL and an API key, and ApiUrl
 * derives the API base from the URL. TestConnection checks that both fields are filled before
 * trying to list orders through OrderFactory.
 */
using System;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Factories;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects
{
    [
        Serializable,
        ConnectionTypeName("Prestashop"),
        ConnectionEditor(typeof(Quaberia.Core.Connections.GenericConnectionEditor), "Please enter your Prestashop website URL and API key.", typeof(Quaberia.Core.Properties.Resources), "prestashop_logo"),
        HelpLink("prestashop/connection.html")
    ]
    public class Site : Connection
    {
        [Browsable(false)]
        public string ApiUrl
        {
            get
            {
                // A null Url yields an empty string, but an empty Url is not null and becomes just
                // /api. Trailing slashes are stripped one at a time, so 'shop//' becomes
                // 'shop/api'.
                string url = this.Url;
                if (url == null)
                    return string.Empty;
                while (url.EndsWith("/"))
                    url = url.Substring(0, url.Length - 1);
                return url + @"/api";
            }
        }

        [DisplayName("URL")]
        public string Url { get; set; }

        [DisplayName("API Key")]
        public string ApiKey { get; set; }

        public bool IsValid()
        {
            bool result = false;

            if (!string.IsNullOrEmpty(Url) && !string.IsNullOrEmpty(ApiKey))
                result = true;

            return result;
        }

        public override bool TestConnection(out string errorMsg)
        {
            errorMsg = string.Empty;
            // With both fields present, success is simply a non-null result from listing orders,
            // and errorMsg stays empty either way.
            if (this.IsValid())
                return new OrderFactory(this).GetAll() != null;

            errorMsg = "Failed to connect to Prestashop, please check your details.";
            return false;
        }

        public override string Details
        {
            get { return string.Format("Url: {0} and Password: {1}", this.Url, this.ApiKey); }
        }

    }
}
