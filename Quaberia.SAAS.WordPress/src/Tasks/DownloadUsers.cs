/*
 * Registers an "Export Users" workflow task that downloads WordPress users through the shared
 * download base. It points the base at the users collection and passes it the name
 * wordpress_export_users.xml.
 */
using Quaberia.Common;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.WordPress.Client;
using Quaberia.SAAS.WordPress.Client.Objects;
using Quaberia.SAAS.WordPress.Lookup;
using Quaberia.SAAS.WordPress.Properties;

namespace Quaberia.SAAS.WordPress.Tasks
{
    [Task("Export Users", "Workflow")]
    [HelpLink("wordpress/export-users.html")]
    public class DownloadUsers : WordPressDownloadBase<User>
    {
        public DownloadUsers() : base("wordpress_export_users.xml")
        {
            Name = "Export Users";
        }

        protected override string GetResource()
        {
            return "users";
        }
    }
}
