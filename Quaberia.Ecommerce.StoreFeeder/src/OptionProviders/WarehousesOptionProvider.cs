/*
 * Supplies warehouse choices to option editors. It lists the "warehouses" resource and shows each
 * warehouse's Name, keyed by its ID as text.
 */
using Warehouse = Quaberia.Ecommerce.StoreFeeder.API.Model.Warehouses.Warehouse;

namespace Quaberia.Ecommerce.StoreFeeder.OptionProviders
{
    internal class WarehousesOptionProvider : BaseStoreFeederOptionProvider<Warehouse>
    {
        protected override string Resource => "warehouses";

        protected override string GetID(Warehouse record)
        {
            return record.ID.ToString();
        }

        protected override string GetTitle(Warehouse record)
        {
            return record.Name;
        }
    }
}
