/*
 * Defines a workflow task that exports customers from Sage 200 Online by closing the generic
 * trader download over the customer record type and its contact, address and contact-channel
 * types.
 */
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage200Online.ApiClient;
using Quaberia.ERP.Sage200Online.Objects;

namespace Quaberia.ERP.Sage200Online.Tasks
{
    [Task("Export Customers", "Workflow")]
    [HelpLink("sage-200-online/export-customers.html")]
    public class DownloadCustomers : DownloadTraders<Customer, CustomerContact, CustomerAddress, CustomerEmail, CustomerTelephone, CustomerMobile, CustomerFax, CustomerWebsite>
    {
        public DownloadCustomers() : base("customers") { Name = "Export Customers"; }

        #region Overrides of DownloadTraders<Customer,CustomerContact,CustomerAddress,CustomerEmail,CustomerTelephone,CustomerMobile,CustomerFax,CustomerWebsite>

        /// <summary>
        /// Supplies the resource name the trader base reads from; it matches the string passed to
        /// the base constructor, but the two values are given separately.
        /// </summary>
        protected override string GetApiResourceName() => "customers";

        #endregion
    }
}
