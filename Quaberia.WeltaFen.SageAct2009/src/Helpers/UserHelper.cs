/*
 * Finds the first active ACT user whose DisplayName exactly equals the given name. A null or empty
 * name, or no match, yields null.
 */
using Act.Framework;
using Act.Framework.Users;

namespace WeltaFen.SageAct2009.Helpers
{
    public static class UserHelper
    {
        public static User GetUser(string displayName, ActFramework eng)
        {
            User user = null;
            if (!string.IsNullOrEmpty(displayName))
            {
                foreach (User studyUser in eng.Users.ActiveUsers)
                {
                    if (studyUser.DisplayName.Equals(displayName))
                    {
                        user = studyUser;
                        break;
                    }
                }
            }

            return user;
        }
    }
}
