/*
 * Exports customer groups with the plain download task. This class only names the task, sets its
 * default output file and points listing at the customerGroups/search resource.
 */
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.MagentoV2.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Tasks
{
    [Task("Export Customer Groups", "Workflow")]
    [HelpLink("magento-v2/export-customer-groups.html")]
    public class DownloadCustomerGroups
    : BaseMagentoV2DownloadTask<Group>
    {
        public DownloadCustomerGroups()
                : base("magento_export_customer_groups.xml")
        {
            this.Name = "Export Customer Groups";
        }

        protected override string GetResource()
        {
            return "customerGroups/search";
        }
    }
}
