using Quaberia.Ecommerce.Magento.Objects;
using Quaberia.Ecommerce.Magento.XmlRpc;

namespace Quaberia.Ecommerce.Magento.Helper
{
	public static class OrderHelper
	{
		public static bool OrderExists(string incrementId, Site site)
		{
			return Order.List(site.Url, site.KeepAlive, site.HttpAuthUser, site.HttpAuthPassword, site.SessionId, IncrementIdFilter(incrementId)).Length > 0;
		}

		/// <summary>True when the order has an invoice.</summary>
		public static bool OrderInvoiced(string incrementId, Site site)
		{
			OrderInfo order = Order.Info(site.Url, site.KeepAlive, site.HttpAuthUser, site.HttpAuthPassword, site.SessionId, incrementId);
			var orderFilter = new XmlRpcStruct();
			orderFilter.Add(FilterType.eq.ToString(), order.order_id);
			var filters = new XmlRpcStruct();
			filters.Add("order_id", orderFilter);
			return Invoice.List(site.Url, site.KeepAlive, site.HttpAuthUser, site.HttpAuthPassword, site.SessionId, filters).Length > 0;
		}

		private static XmlRpcStruct IncrementIdFilter(string incrementId)
		{
			var filter = new XmlRpcStruct();
			filter.Add(FilterType.eq.ToString(), incrementId);
			var filters = new XmlRpcStruct();
			filters.Add("increment_id", filter);
			return filters;
		}
	}
}
