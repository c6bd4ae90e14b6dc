/*
 * Finds an active ACT! user by display name, returning the first match, or null when the name is
 * null, empty or matches no active user.
 */
using System;
using Act.Framework;
using Act.Framework.Users;

namespace WeltaFen.Act2015.Helpers
{
    public static class UserHelper
    {
        public static User GetUser(string displayName, ActFramework eng)
        {
            User ret = null;
            if (!string.IsNullOrEmpty(displayName))
            {
                User[] users = eng.Users.ActiveUsers;
                foreach (User user in users)
                {
                    // This comparison is ordinal and case-sensitive, so "Admin" does not match
                    // "admin".
                    if (user.DisplayName.Equals(displayName))
                    {
                        ret = user;
                        break;
                    }
                }
                users = null;
            }
            return ret;
        }
    }
}
