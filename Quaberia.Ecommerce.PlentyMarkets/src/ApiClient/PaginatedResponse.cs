/*
 * Holds one page of a paged API result, and entries holds that page's items. Every counter is
 * nullable, so a field missing from the JSON stays null.
 */
using System.Collections.Generic;

namespace Quaberia.Ecommerce.PlentyMarkets.ApiClient
{
    public class PaginatedResponse<T>
    {
        public int? page { get; set; }
        public int? totalsCount { get; set; }
        public bool? isLastPage { get; set; }
        public int? lastPageNumber { get; set; }
        public int? firstOnPage { get; set; }
        public int? lastOnPage { get; set; }
        public int? itemsPerPage { get; set; }
        public List<T> entries { get; set; }
    }
}
