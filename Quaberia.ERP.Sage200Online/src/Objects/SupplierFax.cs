/*
 * One supplier fax number, split into area, country, subscriber and full forms, matching
 * SupplierMobile and SupplierTelephone field for field.
 */
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class SupplierFax : BaseSupplierContactValue, ITraderContactNumber
    {
        public string area_code { get; set; }
        public string country_code { get; set; }
        public string full_number { get; set; }
        public string subscriber_number { get; set; }
    }
}
