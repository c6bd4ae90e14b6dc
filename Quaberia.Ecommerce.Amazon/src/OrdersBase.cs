/*
 * Abstract base for tasks that call the MWS Orders API, adding a factory that builds an Orders
 * client for a given endpoint and key pair. When UseProxy is set, the proxy host and port come
 * from the PROXY_ADDRESS and PROXY_PORT runtime variables and are logged before the client is
 * built.
 */
#region Using Directives

using System;
using MarketplaceWebServiceOrders;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

#endregion

namespace Quaberia.Ecommerce.Amazon
{
	[Serializable]
	public abstract class OrdersBase : AmazonBase
	{
		public OrdersBase(string fileType) : base(fileType)
		{

		}

		public MarketplaceWebServiceOrders.MarketplaceWebServiceOrdersClient CreateClient(string url, string access, string secret)
		{
			var config = new MarketplaceWebServiceOrdersConfig();

			if (UseProxy)
			{
				config.ProxyHost = RunTime.Variables.Search("PROXY_ADDRESS");
				config.ProxyPort = RunTime.Variables.SearchInt("PROXY_PORT");
				Parent.Log.Debug($"Connecting to Amazon MWS via proxy {config.ProxyHost}, port {config.ProxyPort}");
			}

			config.ServiceURL = url;

			// The keys come first here, followed by a fixed application name and version 1.0; the
			// Products client takes these in the opposite order.
			return new MarketplaceWebServiceOrdersClient(access, secret, "Quaberia", "1.0", config);
		}
	}
}
