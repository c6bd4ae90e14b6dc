/*
 * Rejects every login: Login returns false for any username and password.
 */
namespace Quaberia.Authentication.Core
{
    public class AuthenticationManager
    {
        public bool Login(string username, string password)
        {
            return false;
        }
    }
}
