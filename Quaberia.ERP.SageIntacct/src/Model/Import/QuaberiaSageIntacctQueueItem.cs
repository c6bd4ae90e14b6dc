/*
 * Groups a main import item with its sub-items and the errors found for them, and derives its
 * validity from those errors.
 */
using System.Collections.Generic;
using System.Linq;

namespace Quaberia.ERP.SageIntacct.Model.Import
{
    public class QuaberiaSageIntacctQueueItem
    {
        public QuaberiaSageIntacctImportItem ImportItem { get; set; } = new QuaberiaSageIntacctImportItem();

        public List<QuaberiaSageIntacctImportItem> SubImportItems { get; set; } = new List<QuaberiaSageIntacctImportItem>();

        public List<QuaberiaSageIntacctImportItemError> Errors { get; set; } = new List<QuaberiaSageIntacctImportItemError>();

        /// <summary>
        /// True when no error has BreakOnFailure set, including when Errors is empty; errors built
        /// with only a message do not count.
        /// </summary>
        public bool IsValid => !Errors.Any(e => e.BreakOnFailure);

        public override string ToString()
        {
            if (ImportItem != null)
            {
                var subCount = SubImportItems.Count;
                // Picks the noun by count: 1 gives "has 1 sub item", while 0 or 3 give "items".
                var sub = subCount == 1 ? "item" : "items";

                return $"The {ImportItem.FriendlyTypeName}, {ImportItem.FriendlyIdentifier}, has {subCount} sub {sub} to import";
            }

            return "Quaberia Sage Intacct Import Item";
        }
    }
}
