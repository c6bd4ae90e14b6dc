using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;

namespace Quaberia.ERP.Sage50US.Lookups
{
    /// <summary>
    /// Lookup over the ship-via names held in the company's inventory defaults, matched by Name.
    /// </summary>
    internal class ShipViaLookup : CollectionLookup<ShipViaName>
    {
        internal ShipViaLookup(Company company) : base(company.Defaults.Inventory.ShipViaNames)
        {

        }

        internal override string GetName(ShipViaName t)
        {
            return t.Name;
        }
    }
}
