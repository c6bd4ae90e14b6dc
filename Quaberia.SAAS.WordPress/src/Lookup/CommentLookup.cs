/*
 * Binds the shared lookup logic to the comments collection, used in id and slug queries and in
 * error text.
 */
using Quaberia.SAAS.WordPress.Client;
using Quaberia.SAAS.WordPress.Client.Objects;

namespace Quaberia.SAAS.WordPress.Lookup
{
    public class CommentLookup : BaseLookup<Comment>
    {
        public CommentLookup(WordPressApiClient client) : base(client)
        {
            
        }

        protected override string GetResource()
        {
            return "comments";
        }
    }
}
