/*
 * Names the base model as an order affiliate without adding any members.
 */
namespace Quaberia.Ecommerce.Bluepark.API.Model.Orders
{
    public class Affiliate : BaseBlueparkModel { }
}
