/*
 * Shared by the comment, page and post upload tasks and used to match records in the user upload
 * task, each creating its own instance.
 */
using Quaberia.SAAS.WordPress.Client;
using Quaberia.SAAS.WordPress.Client.Objects;
using RestSharp;

namespace Quaberia.SAAS.WordPress.Lookup
{
    /// <summary>
    /// Resolves users through the "users" resource.
    /// </summary>
    public class UserLookup : BaseLookup<User>
    {
        public UserLookup(WordPressApiClient client) : base(client)
        {
            
        }

        protected override string GetResource()
        {
            return "users";
        }
    }
}
