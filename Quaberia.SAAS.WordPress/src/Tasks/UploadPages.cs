/*
 * Uploads WordPress pages through the shared upload base, resolving each page's author through a
 * user lookup and its parent page through RecordLookup before sending. The user lookup exists only
 * between Initialize and Deinitialize.
 */
using Quaberia.Common;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.WordPress.Client;
using Quaberia.SAAS.WordPress.Client.Objects;
using Quaberia.SAAS.WordPress.Lookup;
using Quaberia.SAAS.WordPress.Properties;

namespace Quaberia.SAAS.WordPress.Tasks
{
    [Task("Import Pages", "Workflow")]
    [HelpLink("wordpress/import-pages.html")]
    public class UploadPages : WordpressUploadBase<Page>
    {
        private UserLookup _userLookup;

        public UploadPages() : base("wordpress_import_pages_success.xml", "wordpress_import_pages_fail.xml")
        {
            Name = "Import Pages";
        }

        protected override void Initialize()
        {
            _userLookup = new UserLookup(Client);
        }

        protected override void Deinitialize()
        {
            _userLookup = null;
        }

        protected override string GetResource()
        {
            return "pages";
        }

        protected override BaseLookup<Page> GetLookup()
        {
            return new PageLookup(Client);
        }

        protected override void ProcessRelatedRecords(Page record)
        {
            if (record.author != null)
            {
                // failOnNoMatch is true for both the author and the parent, so a reference that
                // can't be resolved by id, external id or slug throws.
                record.author.id = _userLookup.GetId(record.author, Parent.Id, true);
            }
            if (record.parent != null)
            {
                record.parent.id = RecordLookup.GetId(record.parent, Parent.Id, true);
            }
        }
    }
}
