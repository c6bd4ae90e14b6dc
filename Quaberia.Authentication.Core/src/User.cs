/*
 * Holds one account: a username, a password and a list of access rights. Identity depends only on
 * the username, so Equals, GetHashCode and list lookups such as IndexOf and Remove treat two users
 * with the same name as the same user.
 */
using System.Collections.Generic;
using System.Linq;
using Quaberia.Authentication.Core.Extensions;

namespace Quaberia.Authentication.Core
{
    public class User
    {
        public List<AccessRight> AccessRights { get; set; } = new List<AccessRight>();

        internal User() { }

        public string Username { get; set; }
        public string Password { get; set; }

        public string AccessStatus => this.AccessStatus();

        /// <summary>
        /// Copies every right too, so the clone shares no AccessRight objects with this user.
        /// </summary>
        internal User Clone()
        {
            return new User
            {
                Username = this.Username,
                Password = this.Password,
                AccessRights = this.AccessRights.Select(x => x.Clone()).ToList()
            };
        }

        public override bool Equals(object obj)
        {
            var other = obj as User;
            // Two users whose usernames are both null also compare equal.
            return other != null && other.Username == this.Username;
        }

        public override int GetHashCode()
        {
            if (this.Username == null)
                return 0;

            return this.Username.GetHashCode();
        }

    }
}
