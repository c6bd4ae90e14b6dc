/*
 * Holds a purchase order's delivery address, extending BaseAddress with a postal name, the country
 * as text and as country_code_id, and telephone, fax and email contacts; it is the type of
 * PurchaseOrder.delivery_address.
 */
namespace Quaberia.ERP.Sage200Online.Objects
{
    public class PurchaseOrderAddress : BaseAddress
    {
        public string postal_name
        {
            get;
            set;
        }

        public string country
        {
            get;
            set;
        }

        public string telephone_number
        {
            get;
            set;
        }

        public string fax_number
        {
            get;
            set;
        }

        public string email_address
        {
            get;
            set;
        }

        public int? country_code_id
        {
            get;
            set;
        }
    }
}
