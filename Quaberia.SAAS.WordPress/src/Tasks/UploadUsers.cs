/*
 * Imports users into a site through the users resource, matching existing users with a UserLookup;
 * unlike the other upload tasks it builds no extra lookups for linked records.
 */
using Quaberia.Common;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.WordPress.Client;
using Quaberia.SAAS.WordPress.Client.Objects;
using Quaberia.SAAS.WordPress.Lookup;
using Quaberia.SAAS.WordPress.Properties;

namespace Quaberia.SAAS.WordPress.Tasks
{
    [Task("Import Users", "Workflow")]
    [HelpLink("wordpress/import-users.html")]
    public class UploadUsers : WordpressUploadBase<User>
    {
        /// <summary>
        /// Success and failure rows go to separate output definitions.
        /// </summary>
        public UploadUsers() : base("wordpress_import_users_success.xml", "wordpress_import_users_fail.xml")
        {
            Name = "Import Users";
        }

        protected override string GetResource()
        {
            return "users";
        }

        /// <summary>
        /// Existing users are matched by id, external id or slug through this lookup.
        /// </summary>
        protected override BaseLookup<User> GetLookup()
        {
            return new UserLookup(Client);
        }
    }
}
