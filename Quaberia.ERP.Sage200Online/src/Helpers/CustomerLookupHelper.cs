using Quaberia.ERP.Sage200Online.ApiClient;
using Quaberia.ERP.Sage200Online.Objects;

namespace Quaberia.ERP.Sage200Online.Helpers
{
    /// <summary>
    /// Provides access to customer records in Sage 200, using the customer <b>reference</b> as the lookup value.
    /// </summary>
    public class CustomerLookupHelper : TraderLookupHelper<Customer, CustomerContact, CustomerAddress, CustomerEmail, CustomerTelephone, CustomerMobile, CustomerFax, CustomerWebsite>
    {
        public CustomerLookupHelper(Sage200OnlineApiClient client) : base(client, "customers")
        {
        }
    }
}
