/*
 * One supplier telephone number; the full number is stored alongside its parts, and nothing here
 * builds one from the others.
 */
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class SupplierTelephone : BaseSupplierContactValue, ITraderContactNumber
    {
        public string area_code { get; set; }
        public string country_code { get; set; }
        public string full_number { get; set; }
        public string subscriber_number { get; set; }
    }
}
