namespace Quaberia.Core.GitHub
{
    /// <summary>
    /// Provides constants for the Quaberia GitHub installation
    /// </summary>
    public static class GitHubConsts
    {
        /// <summary>
        /// Contains constants for HTTP communication with the GitHub API, such as resources
        /// </summary>
        public static class API
        {
            /// <summary>
            /// Contains the URI resources for requests to the GitHub API
            /// </summary>
            public static class Resources
            {
                /// <summary>
                /// The resource for <see cref="QuaberiaGitHubClient.GetAuthenticatedUser"/>
                /// </summary>
                public const string GetAuthenticatedUser = "/user";

                /// <summary>
                /// The resource for getting a <see cref="Repository"/>
                /// </summary>
                public const string GetRepository = "/repos/{0}/{1}";

                /// <summary>
                /// The resource for creating and updating files as part of <see cref="IGitHubClient.CreateOrUpdateFileContents"/>
                /// </summary>
                public const string CreateOrUpdateFileContents = "repos/{0}/{1}/contents/{2}";

                /// <summary>
                /// The resource for getting the content of a repository
                /// </summary>
                public const string GetRepositoryContent = "repos/{0}/{1}/contents";
            }
                
        }

        
    }
}
