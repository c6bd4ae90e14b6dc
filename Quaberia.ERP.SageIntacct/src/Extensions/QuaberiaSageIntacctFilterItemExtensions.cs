/*
 * Converts one filter item into an SDK filter. A condition converts directly, and a nested filter
 * goes back through ConvertToAbstractOperator, which drives the recursion.
 */
using Intacct.SDK.Functions.Common.NewQuery.QueryFilter;
using Quaberia.ERP.SageIntacct.Enums;
using Quaberia.ERP.SageIntacct.Model;

namespace Quaberia.ERP.SageIntacct.Extensions
{
    public static class QuaberiaSageIntacctFilterItemExtensions
    {
        public static IFilter ConvertToFilter(this QuaberiaSageIntacctFilterItem quaberiaSageIntacctFilterItem)
        {
            // Any type other than Condition is treated as a nested filter, so Filter must then be
            // set.
            if (quaberiaSageIntacctFilterItem.Type == QuaberiaSageIntacctFilterItemType.Condition)
            {
                return quaberiaSageIntacctFilterItem.Condition.ConvertToFilter();
            }
            else
            {
                return quaberiaSageIntacctFilterItem.Filter.ConvertToAbstractOperator();
            }
        }
    }
}
