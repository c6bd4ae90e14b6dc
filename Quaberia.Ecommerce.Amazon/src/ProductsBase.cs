/*
 * Abstract base for tasks that call the MWS Products API, adding a factory that builds a Products
 * client for a given endpoint and key pair. When UseProxy is set, the proxy host and port come
 * from the PROXY_ADDRESS and PROXY_PORT runtime variables and are logged first.
 */
#region Using Directives

using System;
using MarketplaceWebServiceProducts;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

#endregion

namespace Quaberia.Ecommerce.Amazon
{
	[Serializable]
	public abstract class ProductsBase : AmazonBase
	{
		public ProductsBase(string fileType) : base(fileType)
		{

		}

		public MarketplaceWebServiceProducts.MarketplaceWebServiceProductsClient CreateClient(string url, string access, string secret)
		{
			var config = new MarketplaceWebServiceProductsConfig();
			
			if (UseProxy)
			{
				config.ProxyHost = RunTime.Variables.Search("PROXY_ADDRESS");
				config.ProxyPort = RunTime.Variables.SearchInt("PROXY_PORT");
				Parent.Log.Debug($"Connecting to Amazon MWS via proxy {config.ProxyHost}, port {config.ProxyPort}");
			}

			config.ServiceURL = url;
			
			// The application name and version come before the keys, unlike the Orders client
			// constructor.
			return new MarketplaceWebServiceProductsClient("Quaberia", "1.0", access, secret, config);
		}
	}
}
