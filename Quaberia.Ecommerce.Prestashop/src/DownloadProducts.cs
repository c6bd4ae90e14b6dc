/*
 * Exports products to an XML file through the shared filtered download flow with a product
 * factory; the one extra setting lets the user ask for the detailed form of each product.
 */
using System;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Factories;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects;

namespace Quaberia.Ecommerce.Prestashop
{
    [Serializable]
    [Task("Export Products", "Workflow")]
    [HelpLink("prestashop/export-products.html")]
    public class DownloadProducts : PrestashopBaseDownload<Product>
    {
        [Category("Export Settings")]
        [DisplayName("Export Detailed")]
        [Description("Optionally download a more detailed version of the object.")]
        public bool DownloadDetailed { get; set; }
        
        /// <summary>
        /// The argument sets the default output file name, prestashop_export_products.xml.
        /// </summary>
        public DownloadProducts() : base("products")
        {
            DownloadDetailed = false;
            Name = "Export Products";
        }
        
        protected override bool Detailed() => DownloadDetailed;

        protected override RestSharpFactory<Product> InitialiseFactory() => new ProductFactory(Site);
    }
}
