/*
 * Customer address, linked to its customer by customer_id.
 */
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class CustomerAddress : BaseAddress
    {
        public int? customer_id { get; set; }
    }
}
