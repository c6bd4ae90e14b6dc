/*
 * Exports every product option value, unfiltered, through the download-all flow with a factory for
 * the connected site; the default output file is prestashop_export_product_options.xml, named from
 * the argument passed to the base constructor.
 */
using System;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Factories;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects;

namespace Quaberia.Ecommerce.Prestashop.Tasks
{
    [Serializable]
    [Task("Export Product Option Values", "Workflow")]
    [HelpLink("prestashop/export-product-option-values.html")]
    public class DownloadProductOptionValues: PrestashopBaseDownloadAll<ProductOptionValue>
    {
        public DownloadProductOptionValues() : base("product_options")
        {
            Name = "Export Product Option Values";
        }

        protected override RestSharpFactory<ProductOptionValue> InitialiseFactory() => new ProductOptionValueFactory(Site);
    }
}
