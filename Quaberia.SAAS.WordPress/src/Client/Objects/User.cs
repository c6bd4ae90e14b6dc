namespace Quaberia.SAAS.WordPress.Client.Objects
{
    using System;
    using System.Collections.Generic;
    using Core.Objects;
    using Interface;

    /// <summary>
    ///     The object representing a Wordpress User.
    /// </summary>
    public class User : BaseWordPressObject, IHasSlug
    {
        /// <summary>
        ///     Login name for the user.
        /// </summary>
        public string username { get; set; }

        /// <summary>
        ///     Display name for the user.
        /// </summary>
        public string name { get; set; }

        /// <summary>
        ///     First name for the user.
        /// </summary>
        public string first_name { get; set; }

        /// <summary>
        ///     Last name for the user.
        /// </summary>
        public string last_name { get; set; }

        /// <summary>
        ///     The email address for the user.
        /// </summary>
        public string email { get; set; }

        /// <summary>
        ///     URL of the user's website.
        /// </summary>
        public string url { get; set; }

        /// <summary>
        ///     Description of the user.
        /// </summary>
        public string description { get; set; }

        /// <summary>
        ///     Author URL of the user.
        /// </summary>
        public string link { get; set; }

        /// <summary>
        ///     The nickname for the user.
        /// </summary>
        public string nickname { get; set; }

        /// <summary>
        ///     Alphanumeric identifier for the user.
        /// </summary>
        public string slug { get; set; }

        /// <summary>
        ///     Registration date for the user.
        /// </summary>
        public DateTime? registered_date { get; set; }

        /// <summary>
        ///     Roles assigned to the user.
        /// </summary>
        public List<string> roles { get; set; }

        /// <summary>
        ///     Password for the user (never included)
        /// </summary>
        public string password { get; set; }

        /// <summary>
        ///     All capabilities assigned to the user.
        /// </summary>
        public SerializableDictionary<string, bool> capabilities { get; set; }

        /// <summary>
        ///     Any extra capabilities assigned to the user.
        /// </summary>
        public SerializableDictionary<string, bool> extra_capabilities { get; set; }

        /// <summary>
        ///     Avatar URLs for the user's thumbnails.
        /// </summary>
        public SerializableDictionary<int, string> avatar_urls { get; set; }

        /// <summary>
        ///     Checks if the roles should be serialsed to Json.
        /// </summary>
        public bool ShouldSerializeroles()
        {
            // Roles are only written when the list holds at least one role, so an empty or null
            // list is left out of the JSON body.
            return roles != null && roles.Count > 0;
        }
    }
}
