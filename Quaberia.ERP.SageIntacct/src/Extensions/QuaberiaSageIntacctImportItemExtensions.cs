/*
 * Removes import items whose Function is equal, by IsEqualTo, to the Function of an earlier item.
 * The first occurrence is kept and the input order is preserved.
 */
using System.Collections.Generic;
using System.Linq;
using Intacct.SDK.Functions.Common;
using Quaberia.ERP.SageIntacct.Model.Import;

namespace Quaberia.ERP.SageIntacct.Extensions
{
    public static class QuaberiaSageIntacctImportItemExtensions
    {
        public static List<QuaberiaSageIntacctImportItem> GetDistinctImportItemsByFunction(this List<QuaberiaSageIntacctImportItem> importItems)
        {
            var newImportItems = new List<QuaberiaSageIntacctImportItem>();

            foreach (var importItem in importItems)
            {
                // Each item is compared against every kept item, so for A, B, A2 where A2's
                // function equals A's, the result is A, B.
                if (!newImportItems.Any(ii => ii.Function.IsEqualTo(importItem.Function)))
                {
                    newImportItems.Add(importItem);
                }
            }

            return newImportItems;
        }
    }
}
