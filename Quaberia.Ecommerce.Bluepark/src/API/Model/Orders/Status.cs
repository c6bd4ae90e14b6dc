/*
 * Order status carries only the fields inherited from the base model.
 */
namespace Quaberia.Ecommerce.Bluepark.API.Model.Orders
{
    public class Status : BaseBlueparkModel
    {
    }
}
