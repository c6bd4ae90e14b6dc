/*
 * Provides the single search filter for purchase documents of any line type: an exact match on
 * number, with single quotes doubled as OData string literals require, so PI'1 becomes number eq
 * 'PI''1'. Without a number it returns an empty list.
 */
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using System.Collections.Generic;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Lookup
{
    public class PurchaseDocumentLookup<TRecord, TLine, TApi> : BaseLookup<TRecord, TApi> where TRecord : BasePurchaseDocument<TLine> where TLine : BaseDocumentLine where TApi : IGettableApi<TRecord>
    {
        public PurchaseDocumentLookup(TApi api) : base(api) { }

        protected override List<string> GetSearchFilters(TRecord record)
        {
            List<string> filters = new List<string>();
            if (!string.IsNullOrEmpty(record.Number))
            {
                filters.Add("number eq '" + record.Number.Replace("'", "''") + "'");
            }
            return filters;
        }
    }
}
