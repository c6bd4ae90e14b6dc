/*
 * Exports product attributes with the plain download task. This class only names the task, sets
 * its default output file and points listing at the products/attributes resource.
 */
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.MagentoV2.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Tasks
{
    [Task("Export Product Attributes", "Workflow")]
    [HelpLink("magento-v2/export-product-attributes.html")]
    public class DownloadProductAttributes
        : BaseMagentoV2DownloadTask<ProductAttribute>
    {
        public DownloadProductAttributes()
            : base("magento_export_product_attributes.xml")
        {
            this.Name = "Export Product Attributes";
        }

        protected override string GetResource()
        {
            return "products/attributes";
        }
    }
}
