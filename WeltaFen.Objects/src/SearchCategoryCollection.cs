/*
 * Typed collection of SearchCategory objects that adds nothing to BaseCollection.
 */
namespace WeltaFen.Objects
{
    public class SearchCategoryCollection : BaseCollection<SearchCategory>
    {

    }
}
