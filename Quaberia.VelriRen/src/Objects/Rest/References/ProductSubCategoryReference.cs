/*
 * Product subcategory reference whose typed record is a SubCategory.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class ProductSubCategoryReference : BaseFetchableReference<SubCategory> { }
}
