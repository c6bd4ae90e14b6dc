/*
 * Saves product features through the base REST factory, which looks them up by Name. Update fills
 * the feature's language list from its English name, copies that list onto the stored copy through
 * UpdateField, stamps date_upd with the local time and sends the result.
 */
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Helpers;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects;
using System;
using System.Collections.Generic;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Factories
{
    public class ProductFeatureFactory : RestSharpFactory<ProductFeature>
    {
        public ProductFeatureFactory(Site site) : base(site) { }
        public override string Reference()
        {
            return "Name";
        }
        public override string Resource()
        {
            return "product_features";
        }
        protected override ProductFeature Update(ProductFeature productFeature, ProductFeature presta) {
            PrestashopHelper.SetLanguageFromEnglishValue(productFeature.english_name, productFeature.name);
            presta.name = (List<Language>)PrestashopHelper.UpdateField(presta.name, productFeature.name);

            presta.date_upd = DateTime.Now.ToString();

            return RequestUpdate(presta);
        }
    }
}
