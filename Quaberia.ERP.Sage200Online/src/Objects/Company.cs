/*
 * Company-level settings record with contact details, tax registration and country id. It has an
 * update timestamp but no id, and it does not derive from BaseSage200Object.
 */
using System;
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class Company : IHasDateTimeUpdated
    {
        public DateTime? date_time_updated { get; set; }
        public string name { get; set; }
        public string telephone { get; set; }
        public string fax { get; set; }
        public string email { get; set; }
        public string website { get; set; }
        public string tax_registration_number { get; set; }
        public int? years_accounts_held_for { get; set; }
        public int? country_code_id { get; set; }
    }
}
