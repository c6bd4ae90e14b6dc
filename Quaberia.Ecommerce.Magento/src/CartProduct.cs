/*
 * Wraps the remote add-product-to-cart call as one static method, with string properties for a
 * product id, SKU and quantity. Add builds a proxy from the connection settings and forwards the
 * session id, the remote method name and the caller's arguments.
 */
using System.Web;

using Quaberia.Ecommerce.Magento.Objects;

namespace Quaberia.Ecommerce.Magento
{
    public class CartProduct : BaseObject
    {
        private const string _cart_product_add = "cart_product.add";

        public string product_id { get; set; }
        public string sku { get; set; }
        public string qty { get; set; }

        #region Magento Interfaces
        /// <summary>
        /// cart_product.add
        /// 
        /// <param name="args"></param>
        /// <returns></returns>
        public static bool Add(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, params object[] args)
        {
            return CreateProxy<ICartProduct>(apiUrl, keepAlive, authUser, authPassword)
                .Add(sessionId, _cart_product_add, args);
        }
        #endregion
    }
}
