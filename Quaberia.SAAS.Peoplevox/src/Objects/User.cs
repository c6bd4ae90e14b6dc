/*
 * A plain data holder for a user's login name, password, role, display name and email.
 */
using System;

namespace Quaberia.SAAS.Peoplevox.Objects
{
    [Serializable()]
    public class User
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string Role { get; set; }
        public string DisplayName { get; set; }
        public string Email { get; set; }
    }
}
