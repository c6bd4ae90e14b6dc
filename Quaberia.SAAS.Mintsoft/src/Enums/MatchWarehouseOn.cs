/*
 * Warehouse match modes; an unset value is ID, the first member.
 */
namespace Quaberia.SAAS.Mintsoft.Enums
{
    public enum MatchWarehouseOn
    {
        ID,
        Code,
        Name
    }
}
