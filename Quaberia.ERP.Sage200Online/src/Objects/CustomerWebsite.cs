/*
 * Website address value belonging to a customer contact.
 */
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class CustomerWebsite : BaseCustomerContactValue, ITraderWebsite
    {
        public string website { get; set; }
    }
}
