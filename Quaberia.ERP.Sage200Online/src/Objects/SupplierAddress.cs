/*
 * An address linked back to its supplier through supplier_id.
 */
namespace Quaberia.ERP.Sage200Online.Objects
{
    public class SupplierAddress : BaseAddress
    {
        public int? supplier_id { get; set; }
    }
}
