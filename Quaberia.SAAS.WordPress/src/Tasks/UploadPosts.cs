/*
 * Imports posts into a site. Existing posts are matched through a PostLookup, and before each
 * upload the author, categories and tags are given ids by lookups that Initialize creates on the
 * task's client and Deinitialize drops.
 */
using Quaberia.Common;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.WordPress.Client;
using Quaberia.SAAS.WordPress.Client.Objects;
using Quaberia.SAAS.WordPress.Lookup;
using Quaberia.SAAS.WordPress.Properties;

namespace Quaberia.SAAS.WordPress.Tasks
{
    [Task("Import Posts", "Workflow")]
    [HelpLink("wordpress/import-posts.html")]
    public class UploadPosts : WordpressUploadBase<Post>
    {
        private CategoryLookup _categoryLookup;
        private TagLookup _tagLookup;
        private UserLookup _userLookup;

        public UploadPosts() : base("wordpress_import_posts_success.xml", "wordpress_import_posts_fail.xml")
        {
            Name = "Import Posts";
        }

        /// <summary>
        /// Must run before ProcessRelatedRecords, since the three lookup fields are null until it
        /// does and again after Deinitialize.
        /// </summary>
        protected override void Initialize()
        {
            _categoryLookup = new CategoryLookup(Client);
            _tagLookup = new TagLookup(Client);
            _userLookup = new UserLookup(Client);
        }

        protected override void Deinitialize()
        {
            _categoryLookup = null;
            _tagLookup = null;
            _userLookup = null;
        }

        protected override string GetResource()
        {
            return "posts";
        }

        protected override BaseLookup<Post> GetLookup()
        {
            return new PostLookup(Client);
        }

        /// <summary>
        /// Unlike comments and pages, failOnNoMatch is not passed here, so it takes its default
        /// value of true.
        /// </summary>
        protected override void ProcessRelatedRecords(Post record)
        {
            if (record.author != null)
            {
                record.author.id = _userLookup.GetId(record.author, Parent.Id);
            }

            // This loop and the one for tags need non-null lists; a null categories or tags list
            // throws here.
            foreach (Category category in record.categories)
            {
                // The id is written onto the record's own Category object, so the JSON body the
                // client sends carries the resolved id.
                category.id = _categoryLookup.GetId(category, Parent.Id);
            }

            foreach (Tag tag in record.tags)
            {
                // Tags are resolved the same way, and an empty list simply sends no tags.
                tag.id = _tagLookup.GetId(tag, Parent.Id);
            }
        }
    }
}
