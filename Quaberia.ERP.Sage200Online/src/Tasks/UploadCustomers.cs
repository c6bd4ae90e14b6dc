/*
 * Imports customers by binding the UploadTraders pipeline to the customer object types. The
 * overrides supply that pipeline with the customer API resource, the contacts resource, the trader
 * type name and a customer-specific lookup helper.
 */
using Quaberia.Core.Attributes;
using Quaberia.ERP.Sage200Online.ApiClient;
using Quaberia.ERP.Sage200Online.Helpers;
using Quaberia.ERP.Sage200Online.Objects;

namespace Quaberia.ERP.Sage200Online.Tasks
{
    [Task("Import Customers", "Workflow")]
    [HelpLink("sage-200-online/import-customers.html")]
    public class UploadCustomers : UploadTraders<Customer, CustomerContact, CustomerAddress, CustomerEmail, CustomerTelephone, CustomerMobile, CustomerFax, CustomerWebsite>
    {
        public UploadCustomers()
            : base("customers")
        {
            Name = "Import Customers";
        }

        /// <summary>
        /// Both this resource name and the "customers" data type passed to the base constructor are
        /// needed by the base task.
        /// </summary>
        protected override string GetApiResourceName()
        {
            return "customers";
        }

        protected override string GetContactsResourceName()
        {
            return "customer_contacts";
        }

        /// <summary>
        /// This is the singular name for the trader type, as opposed to the plural resource names
        /// above.
        /// </summary>
        protected override string GetTraderTypeName()
        {
            return "customer";
        }

        /// <summary>
        /// The base pipeline receives the client and gets back a helper typed to the customer
        /// generics, which CustomerLookupHelper must satisfy.
        /// </summary>
        protected override TraderLookupHelper<Customer, CustomerContact, CustomerAddress, CustomerEmail, CustomerTelephone, CustomerMobile, CustomerFax, CustomerWebsite> InstantiateTraderLookupHelper(Sage200OnlineApiClient client)
        {
            return new CustomerLookupHelper(client);
        }
    }
}
