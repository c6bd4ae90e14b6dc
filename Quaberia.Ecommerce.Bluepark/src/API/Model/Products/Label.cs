/*
 * Product label using only the inherited base model fields.
 */
namespace Quaberia.Ecommerce.Bluepark.API.Model.Products
{
    public class Label : BaseBlueparkModel
    {
    }
}
