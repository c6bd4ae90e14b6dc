/*
 * Prepares RestSharp requests for GitHub: both constructors set the API version header and the
 * GitHub JSON media type in Accept.
 */
using RestSharp;
using System;

namespace Quaberia.Core.GitHub
{
    public class GitHubRestRequest : RestRequest
    {
        private const string APIVersion = "2022-11-28";

        public GitHubRestRequest()
        {
            // AddOrUpdateHeader replaces a header of the same name instead of adding a second one.
            this.AddOrUpdateHeader("X-GitHub-Api-Version", APIVersion);
            this.AddOrUpdateHeader("Accept", "application/vnd.github+json");
        }

        public GitHubRestRequest(string resource, Method method = Method.Get) : base(resource, method)
        {
            this.AddOrUpdateHeader("X-GitHub-Api-Version", APIVersion);
            this.AddOrUpdateHeader("Accept", "application/vnd.github+json");
        }
    }
}
