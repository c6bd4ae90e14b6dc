/*
 * A list of monthly call counters whose string indexers find an entry by month, or by month and
 * year, and create and add that entry when none matches.
 */
using System.Collections.Generic;
using System.Linq;

namespace Quaberia.ERP.SageIntacct.Model
{
    public class MonthsApiCallsCollection : List<MonthsApiCalls>
    {
        /// <summary>
        /// Reading a missing month adds it, so a lookup changes the list. Single throws if more
        /// than one entry has the month, as happens when one month is stored for two years.
        /// </summary>
        public MonthsApiCalls this[string month] => Any(m => m.Month == month)
            ? Single(m => m.Month == month)
            : AddAndReturn(new MonthsApiCalls { Month = month });

        public MonthsApiCalls this[string month, string year] => Any(m => m.Month == month && m.Year == year)
            ? Single(m => m.Month == month && m.Year == year)
            : AddAndReturn(new MonthsApiCalls { Month = month, Year = year });

        private bool Any(System.Func<MonthsApiCalls, bool> predicate) => Enumerable.Any(this, predicate);

        private MonthsApiCalls Single(System.Func<MonthsApiCalls, bool> predicate) => Enumerable.Single(this, predicate);

        private MonthsApiCalls AddAndReturn(MonthsApiCalls month)
        {
            Add(month);

            return month;
        }
    }
}
