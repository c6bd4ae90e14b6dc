/*
 * Contact value owned by a customer contact, linked by customer_contact_id.
 */
namespace Quaberia.ERP.Sage200Online.Objects
{
    public abstract class BaseCustomerContactValue : BaseTraderContactValue
    {
        public int? customer_contact_id { get; set; }
    }
}
