/*
 * Exports every product category, unfiltered, to prestashop_export_product_categories.xml; the
 * base class fetches them all through the category factory made here for the connected site and
 * records the count.
 */
using System;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Factories;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects;

namespace Quaberia.Ecommerce.Prestashop.Tasks
{
    [Serializable]
    [Task("Export Product Categories", "Workflow")]
    [HelpLink("prestashop/export-product-categories.html")]
    public class DownloadProductCategories : PrestashopBaseDownloadAll<ProductCategory>
    {
        public DownloadProductCategories() : base("product_categories")
        {
            Name = "Export Product Categories";
        }

        protected override RestSharpFactory<ProductCategory> InitialiseFactory() => new ProductCategoryFactory(Site);
    }
}
