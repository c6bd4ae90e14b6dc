/*
 * Exports addresses to prestashop_export_addresses.xml through the filtered download flow;
 * Detailed is not overridden here, so the flag passed for addresses is false.
 */
using System;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Factories;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects;

namespace Quaberia.Ecommerce.Prestashop.Tasks
{
    [Serializable]
    [Task("Export Addresses", "Workflow")]
    [HelpLink("prestashop/export-addresses.html")]
    public class DownloadAddresses : PrestashopBaseDownload<Address>
    {
        public DownloadAddresses() : base("addresses")
        {
            Name = "Export Addresses";
        }

        protected override RestSharpFactory<Address> InitialiseFactory() => new AddressFactory(Site);
    }
}
