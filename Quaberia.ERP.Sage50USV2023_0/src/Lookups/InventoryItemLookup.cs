/*
 * Binds the generic entity lookup to Sage inventory items, giving it the inventory item factory
 * for loads by key and that factory's list for field-filtered searches.
 */
using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;
using Sage.Peachtree.API.Factories;

namespace Quaberia.ERP.Sage50USV2023_0.Lookups
{
    class InventoryItemLookup : EntityLookup<InventoryItem, InventoryItemLookupResult, InventoryItem>
    {
        public InventoryItemLookup(Company company) : base(company) { }

        internal override EntityFactoryBase<InventoryItem> Factory
        {
            get { return Company.Factories.InventoryItemFactory; }
        }

        internal override EntityList<InventoryItem> List
        {
            get { return Company.Factories.InventoryItemFactory.List(); }
        }
    }
}
