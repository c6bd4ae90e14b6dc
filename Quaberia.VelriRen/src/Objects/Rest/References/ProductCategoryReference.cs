/*
 * Product category reference whose typed record is a Category.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class ProductCategoryReference : BaseFetchableReference<Category> { }
}
