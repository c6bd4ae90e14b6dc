/*
 * Shared names for the admin account and the user-management area. UserManager compares against
 * the same literal text.
 */
namespace Quaberia.Authentication.Core
{
    public static class Consts
    {
        public const string AdminUsername = "admin";
        public static class AccessRights
        {
            public const string UserManagement = "User Management";
        }
    }
}
