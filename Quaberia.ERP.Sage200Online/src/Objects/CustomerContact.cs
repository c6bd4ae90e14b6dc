/*
 * Customer contact using the five customer contact-value types, linked by customer_id.
 */
namespace Quaberia.ERP.Sage200Online.Objects
{
    public class CustomerContact : BaseContact<CustomerEmail, CustomerTelephone, CustomerMobile, CustomerFax, CustomerWebsite>
    {
        public int? customer_id { get; set; }
    }
}
