using System;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Factories
{
    /// <summary>
    /// Read-only mapping of the shop's "product_option_values" resource.
    /// </summary>
    public class ProductOptionValueFactory : RestSharpFactory<ProductOptionValue>
    {
        public ProductOptionValueFactory(Site site) : base(site) { }

        public override string Reference()
        {
            return "name";
        }

        public override string Resource()
        {
            return "product_option_values";
        }

        public override string RootElement()
        {
            return "product_option_value";
        }

        protected override ProductOptionValue Update(ProductOptionValue record, ProductOptionValue presta)
        {
            throw new NotSupportedException();
        }
    }
}
