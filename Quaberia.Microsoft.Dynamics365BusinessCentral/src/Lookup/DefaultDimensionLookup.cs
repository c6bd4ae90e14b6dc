/*
 * Finds a default dimension under its parent by its dimension code, which is the only filter
 * produced. A record with no code yields no filters, so the base lookup throws unless
 * failOnNoMatch is false.
 */
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using System.Collections.Generic;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Lookup
{
    public class DefaultDimensionLookup : BaseChildLookup<DefaultDimension, DefaultDimensionsApi>
    {
        public DefaultDimensionLookup(DefaultDimensionsApi api) : base(api) { }

        protected override List<string> GetSearchFilters(DefaultDimension record)
        {
            List<string> filters = new List<string>();
            if (!string.IsNullOrEmpty(record.DimensionCode))
            {
                filters.Add("dimensionCode eq '" + record.DimensionCode.Replace("'", "''") + "'");
            }
            return filters;
        }
    }
}
