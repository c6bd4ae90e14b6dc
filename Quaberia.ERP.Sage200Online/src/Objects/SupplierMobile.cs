/*
 * One supplier mobile number, with the same four number fields as the fax and telephone classes.
 */
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class SupplierMobile : BaseSupplierContactValue, ITraderContactNumber
    {
        public string area_code { get; set; }
        public string country_code { get; set; }
        public string full_number { get; set; }
        public string subscriber_number { get; set; }
    }
}
