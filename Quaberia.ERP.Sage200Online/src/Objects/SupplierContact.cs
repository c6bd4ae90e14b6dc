/*
 * A supplier contact built on BaseContact with the supplier communication types and linked to its
 * supplier by supplier_id.
 */
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class SupplierContact : BaseContact<SupplierEmail, SupplierTelephone, SupplierMobile, SupplierFax, SupplierWebsite>
    {
        public int? supplier_id { get; set; }
    }
}
