/*
 * A supplier trader that reuses the BaseTrader shape with supplier contact, address and
 * communication types, plus a bank, a current orders value and a payments flag.
 */
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class Supplier : BaseTrader<SupplierContact, SupplierAddress, SupplierEmail, SupplierTelephone, SupplierMobile, SupplierFax, SupplierWebsite>
    {
        public Bank bank { get; set; }
        public decimal? value_of_current_orders_in_pop { get; set; }
        public bool? is_supplier_payments_enabled { get; set; }
    }
}
