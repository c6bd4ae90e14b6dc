/*
 * Removes queries whose Filter is equal, by IsEqualTo, to the Filter of an earlier query, keeping
 * first occurrences in order.
 */
using System.Collections.Generic;
using System.Linq;
using Intacct.SDK.Functions.Common.NewQuery;

namespace Quaberia.ERP.SageIntacct.Extensions
{
    public static class QueryFunctionExtensions
    {
        public static List<QueryFunction> GetDistinctQueryFunctionsByFilter(this List<QueryFunction> queries)
        {
            var newQueryFunctions = new List<QueryFunction>();
            
            foreach (var query in queries)
            {
                // Only filters are compared, so a later query with different fields but an equal
                // filter is dropped.
                if (!newQueryFunctions.Any(qf => qf.Filter.IsEqualTo(query.Filter)))
                {
                    newQueryFunctions.Add(query);
                }
            }

            return newQueryFunctions;
        }
    }
}
