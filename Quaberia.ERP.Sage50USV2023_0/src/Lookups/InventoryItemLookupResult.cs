/*
 * Inventory item lookup results report the item ID as their Id. Value is loaded straight from the
 * inventory item factory using the untyped stored reference, rather than through the typed
 * Reference cast.
 */
namespace Quaberia.ERP.Sage50USV2023_0.Lookups
{
    class InventoryItemLookupResult : LookupResult<Sage.Peachtree.API.InventoryItem>
    {
        internal override Sage.Peachtree.API.InventoryItem Value
        {
            get
            {
                Sage.Peachtree.API.InventoryItem value = null;
                if (HasValue) value = Company.Factories.InventoryItemFactory.Load(EntityReference);
                return value;
            }
        }

        internal override string GetId(Sage.Peachtree.API.InventoryItem record)
        {
            return record.ID;
        }

        internal override Sage.Peachtree.API.Factories.EntityFactoryBase<Sage.Peachtree.API.InventoryItem> Factory
        {
            get { return Company.Factories.InventoryItemFactory; }
        }
	
		
	}
}
