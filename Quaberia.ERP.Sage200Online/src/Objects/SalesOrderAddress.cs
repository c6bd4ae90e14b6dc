/*
 * A delivery address on a sales order, adding name, country and contact details to the shared
 * address fields.
 */
namespace Quaberia.ERP.Sage200Online.Objects
{
    public class SalesOrderAddress : BaseAddress
    {
        public string postal_name { get; set; }
        public string country { get; set; }
        public string telephone_number { get; set; }
        public string fax_number { get; set; }
        public string email_address { get; set; }
        public int? country_code_id { get; set; }
    }
}
