/*
 * Finds a journal line under its parent by line number alone. A line without one yields no
 * filters, so the base child lookup throws unless failOnNoMatch is false.
 */
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using System.Collections.Generic;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Lookup
{
    public class JournalLineLookup : BaseChildLookup<JournalLine, JournalLineApi>
    {
        public JournalLineLookup(JournalLineApi api) : base(api) { }

        protected override List<string> GetSearchFilters(JournalLine record)
        {
            List<string> filters = new List<string>();
            if (record.LineNumber.HasValue)
            {
                filters.Add(string.Format("lineNumber eq {0}", record.LineNumber));
            }
            return filters;
        }
    }
}
