/*
 * Wraps the remote cart-payment list and method-selection calls as static methods, with properties
 * shaped like one payment method entry and its card and purchase-order fields. List returns
 * entries typed as this class, while Method returns the proxy's boolean result. Both build a proxy
 * from the URL, keep-alive flag and HTTP credentials and pass the session id, remote method name
 * and arguments through.
 */
using System.Collections.Generic;
using System.Web;

using Quaberia.Ecommerce.Magento.Objects;

namespace Quaberia.Ecommerce.Magento
{
    public class CartPayment : BaseObject
    {
        private const string _cart_payment_list = "cart_payment.list";
        private const string _cart_payment_method = "cart_payment.method";

        public string code { get; set; }
        public string method { get; set; }
        public string title { get; set; }
        public string po_number { get; set; }
        public string cc_cid { get; set; }
        public string cc_owner { get; set; }
        public string cc_number { get; set; }
        public string cc_type { get; set; }
        public string cc_exp_year { get; set; }
        public string cc_exp_month { get; set; }

        #region Magento Interfaces

        /// <summary>
        /// cart_payment.list
        /// 
        /// <param name="args"></param>
        /// <returns></returns>
        public static CartPayment[] List(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, params object[] args)
        {
            // The array comes straight from the proxy, so the proxy decides its contents and
            // whether it can be empty.
            return CreateProxy<ICartPayment>(apiUrl, keepAlive, authUser, authPassword)
                .List(sessionId, _cart_payment_list, args);
        }

        /// <summary>
        /// cart_payment.method
        /// 
        /// <param name="args"></param>
        /// <returns></returns>
        public static bool Method(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, params object[] args)
        {
            return CreateProxy<ICartPayment>(apiUrl, keepAlive, authUser, authPassword)
                .Method(sessionId, _cart_payment_method, args);
        }
        #endregion
    }
}
