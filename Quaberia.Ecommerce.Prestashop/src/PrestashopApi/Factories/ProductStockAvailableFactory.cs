using System.Collections.Generic;
using System.Linq;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Helpers;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Factories
{
    /// <summary>
    /// Stock levels of the "stock_availables" resource, one per product and combination
    /// (id_product_attribute 0 for the product itself); only the quantity is updated.
    /// </summary>
    public class ProductStockAvailableFactory : RestSharpFactory<ProductStockAvailable>
    {
        public ProductStockAvailableFactory(Site site) : base(site) { }

        public override bool Exists(ProductStockAvailable record, string quaberiaIdField, string reference, out ProductStockAvailable presta)
        {
            presta = (record.id ?? 0) > 0 ? Get(record.id) : null;
            if (presta == null && record.id_product > 0)
            {
                var filters = new Dictionary<string, string>();
                filters.Add("id_product", record.id_product.ToString());
                filters.Add("id_product_attribute", (record.id_product_attribute ?? 0).ToString());
                presta = GetByFilter(filters, false).FirstOrDefault();
            }
            return presta != null;
        }

        public override string Reference()
        {
            return "id_product_attribute";
        }

        public override string Resource()
        {
            return "stock_availables";
        }

        protected override ProductStockAvailable Update(ProductStockAvailable record, ProductStockAvailable presta)
        {
            presta.quantity = (string)PrestashopHelper.UpdateField(presta.quantity, record.quantity);
            return RequestUpdate(presta);
        }
    }
}
