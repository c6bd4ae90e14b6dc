/*
 * Uploads WordPress comments through the shared upload base, resolving each comment's author,
 * parent comment and post to WordPress ids before it is sent. Initialize creates the post and user
 * lookups on the base's client and Deinitialize drops them, so ProcessRelatedRecords only works
 * between those two calls.
 */
using Quaberia.Common;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.WordPress.Client;
using Quaberia.SAAS.WordPress.Client.Objects;
using Quaberia.SAAS.WordPress.Lookup;
using Quaberia.SAAS.WordPress.Properties;

namespace Quaberia.SAAS.WordPress.Tasks
{
    [HelpLink("")]
    public class UploadComments : WordpressUploadBase<Comment>
    {
        private PostLookup _postLookup;
        private UserLookup _userLookup;

        public UploadComments() : base("wordpress_import_comments_success.xml", "wordpress_import_comments_fail.xml")
        {
            Name = "Import Comments";
        }

        protected override void Initialize()
        {
            _postLookup = new PostLookup(Client);
            _userLookup = new UserLookup(Client);
        }

        protected override void Deinitialize()
        {
            _postLookup = null;
            _userLookup = null;
        }

        protected override string GetResource()
        {
            return "comments";
        }

        protected override BaseLookup<Comment> GetLookup()
        {
            // Returns a new comment lookup on each call.
            return new CommentLookup(Client);
        }

        protected override void ProcessRelatedRecords(Comment record)
        {
            if (record.author != null)
            {
                // Parent.Id is passed as the workflow id for external-id matching. Every call sets
                // failOnNoMatch to true, so an author, parent or post that can't be resolved
                // throws instead of leaving a null id.
                record.author.id = _userLookup.GetId(record.author, Parent.Id, true);
            }
            if (record.parent != null)
            {
                record.parent.id = RecordLookup.GetId(record.parent, Parent.Id, true);
            }
            if (record.post != null)
            {
                record.post.id = _postLookup.GetId(record.post, Parent.Id, true);
            }
        }
    }
}
