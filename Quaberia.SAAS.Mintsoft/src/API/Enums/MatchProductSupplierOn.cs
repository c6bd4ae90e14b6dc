/*
 * Chooses which supplier field an ASN is matched on; an unset value is ID, the first member.
 */
namespace Quaberia.SAAS.Mintsoft.API.Enums
{
    public enum MatchProductSupplierOn
    {
        ID,
        Code,
        Name,
    }
}
