/*
 * Mobile number for a customer contact, split into country code, area code and subscriber number,
 * with a full number alongside.
 */
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class CustomerMobile : BaseCustomerContactValue, ITraderContactNumber
    {
        public string area_code { get; set; }
        public string country_code { get; set; }
        public string full_number { get; set; }
        public string subscriber_number { get; set; }
    }
}
