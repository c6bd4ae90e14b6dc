/*
 * Finds the first active ACT! user whose display name equals the given name exactly and
 * case-sensitively. A null or empty name, or no match, returns null.
 */
using Act.Framework;
using Act.Framework.Users;

namespace WeltaFen.Act2016.Helpers
{
    public static class UserHelper
    {
        public static User GetUser(string displayName, ActFramework eng)
        {
            User instance = null;
            if (!string.IsNullOrEmpty(displayName))
            {
                var users = eng.Users.ActiveUsers;
                foreach (User user in users)
                {
                    if (user.DisplayName.Equals(displayName))
                    {
                        instance = user;
                        break;
                    }
                }
            }
            return instance;
        }
    }
}
