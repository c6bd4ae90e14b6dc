/*
 * Three match targets: Field, ChildField or CustomField, unlike Objects.MatchTypeEnum's members.
 */
namespace Quaberia.VelriRen.Objects.Rest
{
    public enum MatchTypeEnum
    {
        Field,
        ChildField,
        CustomField
    }
}
