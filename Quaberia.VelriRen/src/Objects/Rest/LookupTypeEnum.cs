/*
 * One or First, with the same members and order as Objects.MatchTypeEnum.
 */
namespace Quaberia.VelriRen.Objects.Rest
{
    public enum LookupTypeEnum
    {
        One,
        First
    }
}
