/*
 * Exposes two remote cart-customer API calls as static methods, while the public properties carry
 * the customer fields of a cart. Each method builds a typed proxy from the endpoint URL,
 * keep-alive flag and HTTP credentials, then forwards an existing session id, the remote method
 * name and the caller's arguments, returning the boolean the proxy reports.
 */
using System.Web;

using Quaberia.Ecommerce.Magento.Objects;

namespace Quaberia.Ecommerce.Magento
{
    public class CartCustomer : BaseObject
    {
        /// <summary>
        /// These are the remote method names. Set and Addresses each pass one of them to the proxy
        /// together with the session id.
        /// </summary>
        private const string _cart_customer_set = "cart_customer.set";
        private const string _cart_customer_addresses = "cart_customer.addresses";

        public string mode { get; set; }
        public string customer_id { get; set; }
        public string email { get; set; }
        public string firstname { get; set; }
        public string lastname { get; set; }
        public string password { get; set; }
        public string confirmation { get; set; }
        public int website_id { get; set; }
        public int store_id { get; set; }
        public int group_id { get; set; }

        #region Magento Interfaces

        /// <summary>
        /// cart_customer.set
        /// 
        /// <param name="args"></param>
        /// <returns></returns>
        public static bool Set(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, params object[] args)
        {
            return CreateProxy<ICartCustomer>(apiUrl, keepAlive, authUser, authPassword)
                .Set(sessionId, _cart_customer_set, args);
        }

        /// <summary>
        /// cart_customer.addresses
        /// 
        /// <param name="args"></param>
        /// <returns></returns>
        public static bool Addresses(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, params object[] args)
        {
            // Addresses differs from Set only in the constant it sends, so both reach the same
            // kind of proxy built from identical connection settings.
            return CreateProxy<ICartCustomer>(apiUrl, keepAlive, authUser, authPassword)
                .Addresses(sessionId, _cart_customer_addresses, args);
        }
        #endregion
    }
}
