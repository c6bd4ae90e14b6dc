using Quaberia.ERP.Sage200Online.ApiClient;
using Quaberia.ERP.Sage200Online.Objects;

namespace Quaberia.ERP.Sage200Online.Helpers
{
    /// <summary>
    /// Provides access to supplier records in Sage 200, using the supplier <b>reference</b> as the lookup value.
    /// </summary>
    public class SupplierLookupHelper : TraderLookupHelper<Supplier, SupplierContact, SupplierAddress, SupplierEmail, SupplierTelephone, SupplierMobile, SupplierFax, SupplierWebsite>
    {
        public SupplierLookupHelper(Sage200OnlineApiClient client) : base(client, "suppliers")
        {
        }
    }
}
