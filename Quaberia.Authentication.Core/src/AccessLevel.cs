/*
 * The levels a user can hold for one named area. None is the enum's default value.
 */
namespace Quaberia.Authentication.Core
{
    public enum AccessLevel
    {
        None,
        View,
        Manage
    }
}
