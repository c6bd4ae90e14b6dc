/*
 * Exports every product feature, unfiltered, to prestashop_export_product_features.xml, fetching
 * them all through a product feature factory that is built for the connected site at the start of
 * each run.
 */
using System;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Factories;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects;

namespace Quaberia.Ecommerce.Prestashop.Tasks
{
    [Serializable]
    [Task("Export Product Features", "Workflow")]
    [HelpLink("prestashop/export-product-features.html")]
    public class DownloadProductFeatures : PrestashopBaseDownloadAll<ProductFeature>
    {
        public DownloadProductFeatures() : base("product_features")
        {
            Name = "Export Product Features";
        }

        protected override RestSharpFactory<ProductFeature> InitialiseFactory() => new ProductFeatureFactory(Site);
    }
}
