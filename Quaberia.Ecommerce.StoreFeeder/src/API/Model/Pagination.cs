/*
 * Page size and page number of a paged API response, both optional.
 */
namespace Quaberia.Ecommerce.StoreFeeder.API.Model
{
    public class Pagination
    {
        public int? PageSize { get; set; }
        
        public int? Page { get; set; }
    }
}
