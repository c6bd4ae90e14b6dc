/*
 * Wraps the remote cart-shipping list and method-selection calls as static methods, with
 * properties shaped like one shipping rate entry, including its price as a string. Both methods
 * build a proxy from the URL, keep-alive flag and HTTP credentials, then pass the session id, the
 * remote method name and the arguments through.
 */
using System.Collections.Generic;
using System.Web;

using Quaberia.Ecommerce.Magento.Objects;

namespace Quaberia.Ecommerce.Magento
{
    public class CartShipping : BaseObject
    {
        private const string _cart_shipping_list = "cart_shipping.list";
        private const string _cart_shipping_method = "cart_shipping.method";

        public string code { get; set; }
        public string carrier { get; set; }
        public string carrier_title { get; set; }
        public string method { get; set; }
        public string method_title { get; set; }
        public string method_description { get; set; }
        public string price { get; set; }

        #region Magento Interfaces

        /// <summary>
        /// cart_shipping.list
        /// 
        /// <param name="args"></param>
        /// <returns></returns>
        public static CartShipping[] List(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, params object[] args)
        {
            // List hands back an array of this class straight from the proxy. Method below returns
            // only the proxy's boolean.
            return CreateProxy<ICartShipping>(apiUrl, keepAlive, authUser, authPassword)
                .List(sessionId, _cart_shipping_list, args);
        }

        /// <summary>
        /// cart_shipping.method
        /// 
        /// <param name="args"></param>
        /// <returns></returns>
        public static bool Method(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, params object[] args)
        {
            return CreateProxy<ICartShipping>(apiUrl, keepAlive, authUser, authPassword)
                .Method(sessionId, _cart_shipping_method, args);
        }
        #endregion
    }
}
