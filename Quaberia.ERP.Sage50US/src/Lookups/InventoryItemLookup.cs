/*
 * Binds the generic EntityLookup to Sage inventory items, so key, reference and field lookups load
 * through the company's inventory item factory. Field lookups filter the list returned by the List
 * property.
 */
using System.Collections.Generic;

using Sage.Peachtree.API;
using Sage.Peachtree.API.Factories;
using Sage.Peachtree.API.Collections.Generic;

namespace Quaberia.ERP.Sage50US.Lookups
{
    class InventoryItemLookup : EntityLookup<Sage.Peachtree.API.InventoryItem, InventoryItemLookupResult, Sage.Peachtree.API.InventoryItem>
    {
        public InventoryItemLookup(Sage.Peachtree.API.Company company) : base(company)
        {
        }

        internal override EntityFactoryBase<InventoryItem> Factory
        {
            get
            {
                return this.Company.Factories.InventoryItemFactory;
            }
        }

        internal override Sage.Peachtree.API.Collections.Generic.EntityList<InventoryItem> List
        {
            get { return Company.Factories.InventoryItemFactory.List(); }
        }
    }
}
