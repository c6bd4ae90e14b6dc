/*
 * Loads inventory items for lookup results, and reports an item's ID field as its string
 * identifier.
 */
using Sage.Peachtree.API;
using Sage.Peachtree.API.Factories;

namespace Quaberia.ERP.Sage50US.Lookups
{
    class InventoryItemLookupResult : LookupResult<Sage.Peachtree.API.InventoryItem>
    {
        /// <summary>
        /// Value is replaced so the stored untyped EntityReference goes straight to the inventory
        /// item factory instead of the cast Reference; it stays null when no match was found.
        /// </summary>
        internal override Sage.Peachtree.API.InventoryItem Value
        {
            get
            {
                InventoryItem value = null;

                if (this.HasValue)
                {
                    value = this.Company.Factories.InventoryItemFactory.Load(this.EntityReference);
                }

                return value;
            }
        }

        internal override string GetId(InventoryItem record)
        {
            return record.ID;
        }

        internal override EntityFactoryBase<InventoryItem> Factory
        {
            get { return this.Company.Factories.InventoryItemFactory; }
        }
    }
}
