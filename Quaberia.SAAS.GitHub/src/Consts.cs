namespace Quaberia.SAAS.GitHub
{
    /// <summary>
    /// Constants for the connector.
    /// </summary>
    public static class Consts
    {
        /// <summary>
        /// Constants related to file names.
        /// </summary>
        public static class Files
        {
            /// <summary>
            /// The repository_files file.
            /// </summary>
            public const string RepositoryFiles = "repository_files";
        }

        /// <summary>
        /// Constants related to help links.
        /// </summary>
        public static class HelpLinks
        {
            /// <summary>
            /// Link to Import Repository File task.
            /// </summary>
            public const string ImportRepositoryFiles = "import-repository-files.html";
        }
        /// <summary>
        /// The name of the connector.
        /// </summary>
        public const string ConnectorName = "GitHub";

        /// <summary>
        /// Constants related to task names.
        /// </summary>
        public static class Tasks
        {
            /// <summary>
            /// Import Respoitory File task.
            /// </summary>
            public const string ImportRepositoryFiles = "Import Repository Files";
        }

    }
}
