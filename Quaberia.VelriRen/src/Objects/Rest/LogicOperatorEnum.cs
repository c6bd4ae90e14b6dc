/*
 * And/Or operator, with the same members and order as Objects.LogicOperatorEnum.
 */
namespace Quaberia.VelriRen.Objects.Rest
{
    public enum LogicOperatorEnum
    {
        And,
        Or
    }
}
