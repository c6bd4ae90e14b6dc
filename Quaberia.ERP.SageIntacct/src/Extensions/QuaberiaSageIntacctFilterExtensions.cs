/*
 * Converts a filter model into an Intacct SDK logical operator. Each item goes through
 * ConvertToFilter, which calls back here for nested filters, so groups convert recursively down to
 * their conditions.
 */
using System.Linq;
using Intacct.SDK.Functions.Common.NewQuery.QueryFilter;
using Quaberia.ERP.SageIntacct.Enums;
using Quaberia.ERP.SageIntacct.Model;

namespace Quaberia.ERP.SageIntacct.Extensions
{
    public static class QuaberiaSageIntacctFilterExtensions
    {
        public static AbstractOperator ConvertToAbstractOperator(this QuaberiaSageIntacctFilter quaberiaSageIntacctFilter)
        {
            IFilter filter = null;
            
            // Only Or maps to OrOperator; any other operator value, including And, maps to
            // AndOperator.
            if (quaberiaSageIntacctFilter.Operator == OperatorType.Or)
            {
                // When FilterItems is null, the null-conditional passes a null list to the
                // constructor rather than an empty one.
                filter = new OrOperator(quaberiaSageIntacctFilter.FilterItems?.Select(f => f.ConvertToFilter()).ToList());
            }
            else
            {
                filter = new AndOperator(quaberiaSageIntacctFilter.FilterItems?.Select(f => f.ConvertToFilter()).ToList());
            }

            return (AbstractOperator)filter;
        }
    }
}
