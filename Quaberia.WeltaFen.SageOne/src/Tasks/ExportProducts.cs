/*
 * Exports products through SageOneBaseFilterableExport<Product>. The class supplies only two
 * things: the resource name "products", used both in the base constructor and GetResource, and the
 * company's products list from GetCollection.
 */
using System;
using WeltaFen.SageOne.Api.Objects.Product;

namespace WeltaFen.SageOne.Tasks
{
    [Serializable]
    [Quaberia.Core.Attributes.Task("Export Products", "Workflow")]
    [Quaberia.Core.Attributes.HelpLink("sage-business-cloud/export-products.html")]
    public class ExportProducts : SageOneBaseFilterableExport<Product>
    {
        public ExportProducts()
            : base("products")
        {
            Name = "Export Products";
        }

        protected override System.Collections.Generic.List<Product> GetCollection(Api.Objects.SageOneCompany company)
        {
            return company.products;
        }

        protected override string GetResource()
        {
            return "products";
        }
    }
}
