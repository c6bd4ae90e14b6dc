using Quaberia.Ecommerce.Magento.XmlRpc;

namespace Quaberia.Ecommerce.Magento.Objects
{
	/// <summary>A shopping cart that becomes an order (cart.create, cart.order).</summary>
	public class Cart : BaseObject
	{
		/// <summary>Opens a cart in the store given; answers its id.</summary>
		public static int Create(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, string storeId)
		{
			return Call<int>(apiUrl, keepAlive, authUser, authPassword, sessionId, "cart.create", storeId);
		}

		/// <summary>Places the cart's order; answers the order's increment id.</summary>
		public static string Order(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, int cartId)
		{
			return Call<string>(apiUrl, keepAlive, authUser, authPassword, sessionId, "cart.order", cartId);
		}
	}

	// The cart resources, each method called as call(sessionId, resource method, arguments).

	public interface ICartCustomer
	{
		[XmlRpcMethod("call")]
		bool Set(string sessionId, string method, object[] args);

		[XmlRpcMethod("call")]
		bool Addresses(string sessionId, string method, object[] args);
	}

	public interface ICartPayment
	{
		[XmlRpcMethod("call")]
		Quaberia.Ecommerce.Magento.CartPayment[] List(string sessionId, string method, object[] args);

		[XmlRpcMethod("call")]
		bool Method(string sessionId, string method, object[] args);
	}

	public interface ICartProduct
	{
		[XmlRpcMethod("call")]
		bool Add(string sessionId, string method, object[] args);
	}

	public interface ICartShipping
	{
		[XmlRpcMethod("call")]
		Quaberia.Ecommerce.Magento.CartShipping[] List(string sessionId, string method, object[] args);

		[XmlRpcMethod("call")]
		bool Method(string sessionId, string method, object[] args);
	}
}
