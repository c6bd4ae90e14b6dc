/*
 * Finds a document line under its parent document first by sequence and then by item id. Each is
 * its own filter, and the base lookup tries them in that order.
 */
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using System.Collections.Generic;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Lookup
{
    public class DocumentLineLookup<TRecord, TApi> : BaseChildLookup<TRecord, TApi> where TRecord : BaseDocumentLine where TApi : IGettableChildApi<TRecord>
    {
        public DocumentLineLookup(TApi api) : base(api) { }

        protected override List<string> GetSearchFilters(TRecord record)
        {
            List<string> filters = new List<string>();

            if (record.Sequence.HasValue)
            {
                // Values are written unquoted, so Sequence 10000 gives sequence eq 10000. A line
                // with neither value yields no filters.
                filters.Add(string.Format("sequence eq {0}", record.Sequence));
            }

            if (record.ItemId.HasValue)
            {
                filters.Add(string.Format("itemId eq {0}", record.ItemId));
            }

            return filters;
        }
    }
}
