/*
 * Email address value belonging to a customer contact.
 */
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class CustomerEmail : BaseCustomerContactValue, ITraderEmail
    {
        public string email { get; set; }
    }
}
