/*
 * Binds the shared lookup logic to the tags collection, used in id and slug queries and error
 * text.
 */
using Quaberia.SAAS.WordPress.Client;
using Quaberia.SAAS.WordPress.Client.Objects;

namespace Quaberia.SAAS.WordPress.Lookup
{
    public class TagLookup : BaseLookup<Tag>
    {
        public TagLookup(WordPressApiClient client) : base(client)
        {
        }

        protected override string GetResource()
        {
            return "tags";
        }
    }
}
