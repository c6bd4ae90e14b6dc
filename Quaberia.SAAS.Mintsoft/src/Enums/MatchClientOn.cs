/*
 * Explicit values pin each match mode's number; the default 0 means match by ID.
 */
namespace Quaberia.SAAS.Mintsoft.Enums
{
    public enum MatchClientOn
    {
        ID = 0,
        Code = 1,
        ShortName =2,
        Name =3
    }
}
