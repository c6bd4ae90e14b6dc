/*
 * Names the base model as a user group, adding no members.
 */
namespace Quaberia.Ecommerce.Bluepark.API.Model.Orders
{
    public class Group : BaseBlueparkModel { }
}
