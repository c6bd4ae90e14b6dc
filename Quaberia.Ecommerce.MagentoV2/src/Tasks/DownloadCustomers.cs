/*
 * Exports customers through the date-filterable download task. This class only names the task,
 * sets its default output file and points listing at the customers/search resource.
 */
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.MagentoV2.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Tasks
{
    [Task("Export Customers", "Workflow")]
    [HelpLink("magento-v2/export-customers.html")]
    public class DownloadCustomers : BaseMagentoV2DateFilterableDownloadTask<Customer>
    {
        public DownloadCustomers()
            : base("magento_export_customers.xml")
        {
            this.Name = "Export Customers";
        }

        protected override string GetResource()
        {
            return "customers/search";
        }
    }
}
