/*
 * Exports customers from a Prestashop site to an XML file through the shared filtered download
 * flow of PrestashopBaseDownload, with a customer factory; the one extra setting chooses whether
 * each customer is fetched in its detailed form.
 */
using System;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Factories;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects;

namespace Quaberia.Ecommerce.Prestashop
{
    [Serializable]
    [Task("Export Customers", "Workflow")]
    [HelpLink("prestashop/export-customers.html")]
    public class DownloadCustomers : PrestashopBaseDownload<Customer>
    {
        [Category("Export Settings")]
        [DisplayName("Export Detailed")]
        [Description("Optionally download a more detailed version of the object.")]
        public bool DownloadDetailed { get; set; }
        
        public DownloadCustomers() : base("customers")
        {
            DownloadDetailed = false;
            Name = "Export Customers";
        }
        
        /// <summary>
        /// Passes the user's choice on as the detailed flag that RunPrestashopInternal gives to
        /// GetByFilter.
        /// </summary>
        protected override bool Detailed() => DownloadDetailed;

        protected override RestSharpFactory<Customer> InitialiseFactory() => new CustomerFactory(Site);
    }
}
