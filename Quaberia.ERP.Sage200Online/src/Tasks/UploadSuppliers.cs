/*
 * Specialises the generic trader import for suppliers, supplying the supplier type arguments, the
 * resource names and the lookup helper it needs.
 */
using Quaberia.Core.Attributes;
using Quaberia.ERP.Sage200Online.Objects;
using Quaberia.ERP.Sage200Online.Helpers;
using Quaberia.ERP.Sage200Online.ApiClient;

namespace Quaberia.ERP.Sage200Online.Tasks
{
    [Task("Import Suppliers", "Workflow")]
    [HelpLink("sage-200-online/import-suppliers.html")]
    public class UploadSuppliers : UploadTraders<
        Supplier,
        SupplierContact,
        SupplierAddress,
        SupplierEmail,
        SupplierTelephone,
        SupplierMobile,
        SupplierFax,
        SupplierWebsite>
    {
        public UploadSuppliers()
            : base("suppliers")
        {
            Name = "Import Suppliers";
        }

        protected override string GetApiResourceName()
        {
            return "suppliers";
        }

        /// <summary>
        /// The contacts resource queried when matching an existing supplier's default contact.
        /// </summary>
        protected override string GetContactsResourceName()
        {
            return "supplier_contacts";

        }

        /// <summary>
        /// The base uses this name to build filters and resource names, e.g. the filter supplier_id
        /// eq 42 against supplier_contacts, and supplier_emails for default emails.
        /// </summary>
        protected override string GetTraderTypeName()
        {
            return "supplier";
        }

        /// <summary>
        /// Called from the base Initialise, which keeps the returned helper for id lookups, cache
        /// updates and account reference generation.
        /// </summary>
        protected override TraderLookupHelper<
            Supplier,
            SupplierContact,
            SupplierAddress,
            SupplierEmail,
            SupplierTelephone,
            SupplierMobile,
            SupplierFax,
            SupplierWebsite> InstantiateTraderLookupHelper(Sage200OnlineApiClient client)
        {
            return new SupplierLookupHelper(client);
        }
    }
}
