/*
 * Finds an item category by code or by display name, each as a separate exact-match filter, with
 * single quotes doubled for OData string literals.
 */
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;
using System.Collections.Generic;
using System.Linq;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Lookup
{
    public class ItemCategoryLookup : BaseLookup<ItemCategory, ItemCategoryApi>
    {
        public ItemCategoryLookup(ItemCategoryApi api) : base(api) { }

        protected override List<string> GetSearchFilters(ItemCategory record)
        {
            List<string> filters = new List<string>();
            if (!string.IsNullOrEmpty(record.Code))
            {
                filters.Add("code eq '" + record.Code.Replace("'", "''") + "'");
            }
            // When both values are set, both filters are returned with code first, so code A and
            // name Tools give two filters.
            if (!string.IsNullOrEmpty(record.DisplayName))
            {
                filters.Add("displayName eq '" + record.DisplayName.Replace("'", "''") + "'");
            }
            return filters;
        }
    }
}
