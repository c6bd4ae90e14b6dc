/*
 * Exports every customer group with no filtering to prestashop_export_customer_groups.xml, by
 * giving the download-all flow a customer group factory bound to the site that is connected at the
 * start of each run.
 */
using System;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Factories;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects;

namespace Quaberia.Ecommerce.Prestashop.Tasks
{
    [Serializable]
    [Task("Export Customer Groups", "Workflow")]
    [HelpLink("prestashop/export-customer-groups.html")]
    public class DownloadCustomerGroups : PrestashopBaseDownloadAll<CustomerGroup>
    {
        public DownloadCustomerGroups() : base("customer_groups")
        {
            Name = "Export Customer Groups";
        }

        protected override RestSharpFactory<CustomerGroup> InitialiseFactory() => new CustomerGroupFactory(Site);
    }
}
