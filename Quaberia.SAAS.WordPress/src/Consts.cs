namespace Quaberia.SAAS.WordPress
{
    /// <summary>
    ///     Contains constant values used throughout the connector.
    /// </summary>
    internal static class Consts
    {
        /// <summary>
        ///     The name of the connector.
        /// </summary>
        internal const string Connector = "WordPress";

        /// <summary>
        ///     Constants for the API.
        /// </summary>
        internal static class Api
        {
            /// <summary>
            ///     The namespace for WordPress v2.
            /// </summary>
            internal const string WordpressNamespace = "wp/v2";

            /// <summary>
            ///     The resource name of categories.
            /// </summary>
            internal const string CategoriesResource = "categories";

            /// <summary>
            ///     The resource name for comments.
            /// </summary>
            internal const string CommentsResource = "comments";

            /// <summary>
            ///     The resource name for pages.
            /// </summary>
            internal const string PagesResource = "pages";

            /// <summary>
            ///     The resource name for posts.
            /// </summary>
            internal const string PostsResource = "posts";

            /// <summary>
            ///     The resource name for tags.
            /// </summary>
            internal const string TagsResource = "tags";

            /// <summary>
            ///     The resource name for users.
            /// </summary>
            internal const string UsersResource = "users";

            /// <summary>
            ///     The value to use for the rest root parameter.
            /// </summary>
            internal const string RestRouteParameter = "rest_route";
        }

        /// <summary>
        ///     Constants for setting categories.
        /// </summary>
        internal static class Category
        {
            /// <summary>
            ///     The setting name for the export settings category.
            /// </summary>
            internal const string ExportSettings = "Export Settings";

            /// <summary>
            ///     The setting name for the import settings category.
            /// </summary>
            internal const string ImportSettings = "Import Settings";
        }

        /// <summary>
        ///     The default values used throughout the application.
        /// </summary>
        internal static class Default
        {
            /// <summary>
            ///     The default page size.
            /// </summary>
            internal const int PageSize = 10;

            /// <summary>
            ///     The default output file for the export comments task.
            /// </summary>
            internal const string ExportCommentsOutputFile = "wordpress_export_comments.xml";

            /// <summary>
            ///     The default output file for the export pages task.
            /// </summary>
            internal const string ExportPagesOutputFile = "wordpress_export_pages.xml";

            /// <summary>
            ///     The default output file for the export posts task.
            /// </summary>
            internal const string ExportPostsOutputFile = "wordpress_export_posts.xml";

            /// <summary>
            ///     The default output file for the export users task.
            /// </summary>
            internal const string ExportUsersOutputFile = "wordpress_export_users.xml";

            /// <summary>
            ///     The default success file for the import comments task.
            /// </summary>
            internal const string ImportCommentsSuccessFile = "wordpress_import_comments_success.xml";

            /// <summary>
            ///     The default success file for the import pages task.
            /// </summary>
            internal const string ImportPagesSuccessFile = "wordpress_import_pages_success.xml";

            /// <summary>
            ///     The default success file for the import posts task.
            /// </summary>
            internal const string ImportPostsSuccessFile = "wordpress_import_posts_success.xml";

            /// <summary>
            ///     The default success file for the import users task.
            /// </summary>
            internal const string ImportUsersSuccessFile = "wordpress_import_users_success.xml";

            /// <summary>
            ///     The default fail file for the import comments task.
            /// </summary>
            internal const string ImportCommentsFailFile = "wordpress_import_comments_fail.xml";

            /// <summary>
            ///     The default fail file for the import pages task.
            /// </summary>
            internal const string ImportPagesFailFile = "wordpress_import_pages_fail.xml";

            /// <summary>
            ///     The default fail file for the import posts task.
            /// </summary>
            internal const string ImportPostsFailFile = "wordpress_import_posts_fail.xml";

            /// <summary>
            ///     The default fail file for the import users task.
            /// </summary>
            internal const string ImportUsersFailFile = "wordpress_import_users_fail.xml";
        }

        /// <summary>
        ///     Constants for error messages.
        /// </summary>
        internal static class Error
        {
            /// <summary>
            ///     The error message when the connection is invalid.
            /// </summary>
            internal const string ConnectionInvalid = "You have not provided all of the required information for the connection.";

            /// <summary>
            ///     The error message when the connection uri is invalid.
            /// </summary>
            internal const string ConnectionUrl = "The URL entered is not a valid URL.";

            /// <summary>
            ///     The error message when the WP REST API plugin is not installed on an 4.6 or below website.
            /// </summary>
            internal const string ApiPluginNotInstalled = "The WP REST API plugin is not installed on the website. You must install this plugin to allow Quaberia to connect to WordPress.";

            /// <summary>
            ///     The error message when the uri doesn't have a valid WordPress Api.
            /// </summary>
            internal const string NoWordPressApi = "The URL must be for a website running on WordPress v4.4 or above.";

            /// <summary>
            ///     The error message when the response from the WordPress show pages cannot be parsed.
            /// </summary>
            internal const string FailedToParseResponse = "Failed to parse the response from WordPress.";
        }

        /// <summary>
        ///     Link to the help guide for a resource.
        /// </summary>
        internal static class HelpLink
        {
            /// <summary>
            ///     Help Link for prividing authentication details for the connection.
            /// </summary>
            internal const string ApplicationPasswordConnection = "wordpress/connection.html";

            /// <summary>
            ///     Help link for Export Comments.
            /// </summary>
            internal const string ExportComments = "wordpress/export-comments.html";

            /// <summary>
            ///     Help link for Export Pages.
            /// </summary>
            internal const string ExportPages = "wordpress/export-pages.html";

            /// <summary>
            ///     Help link for Export Posts.
            /// </summary>
            internal const string ExportPosts = "wordpress/export-posts.html";

            /// <summary>
            ///     Help link for Export Users.
            /// </summary>
            internal const string ExportUsers = "wordpress/export-users.html";
            
            /// <summary>
            ///     Help link for Import Comments.
            /// </summary>
            internal const string ImportComments = "";

            /// <summary>
            ///     Help link for Import Pages.
            /// </summary>
            internal const string ImportPages = "wordpress/import-pages.html";

            /// <summary>
            ///     Help link for Import Posts.
            /// </summary>
            internal const string ImportPosts = "wordpress/import-posts.html";

            /// <summary>
            ///     Help link for Import Users.
            /// </summary>
            internal const string ImportUsers = "wordpress/import-users.html";
        }

        /// <summary>
        ///     Constants that involve settings.
        /// </summary>
        internal static class Setting
        {
            /// <summary>
            ///     The base name for a WordPress Connection.
            /// </summary>
            internal const string WordPressBaseConnection = "WordPress Connection";

            /// <summary>
            ///     The base description for a WordPress Connection.
            /// </summary>
            internal const string WordPressBaseConnectionDescription = "The connection to WordPress";

            /// <summary>
            ///     The base name for an export output file.
            /// </summary>
            internal const string ExportBaseOutputFile = "Output File";

            /// <summary>
            ///     The base description for an export output file.
            /// </summary>
            internal const string ExportBaseOutputFileDescription = "The file to save the exported records to.";

            /// <summary>
            ///     The base name for downloading extra details.
            /// </summary>
            internal const string ExportBaseDownloadDetailed = "Export Detailed";

            /// <summary>
            ///     The base description for downloading extra details.
            /// </summary>
            internal const string ExportBaseDownloadDetailedDescription = "Set to true to export related records.";

            /// <summary>
            ///     The base name for an export page size.
            /// </summary>
            internal const string ExportBasePageSize = "Page Size";

            /// <summary>
            ///     The base description for an export page size.
            /// </summary>
            internal const string ExportBasePageSizeDescription = "The number of records to export per page. Increasing this will speed up the export, but increase memory usage.";

            /// <summary>
            ///     The base name for an export search.
            /// </summary>
            internal const string ExportBaseSearch = "Search";

            /// <summary>
            ///     The base description for an export search.
            /// </summary>
            internal const string ExportBaseSearchDescription = "Limits the results returned to those matching the specified search term.";

            /// <summary>
            ///     The setting name for whether to export all records.
            /// </summary>
            internal const string ExportAll = "Export All";

            /// <summary>
            ///     The setting description for whether to export all records.
            /// </summary>
            internal const string ExportAllDescription = "Set to true to download all records, or false to only export new ones.";

            /// <summary>
            ///     The setting name for exporting records from a timestamp.
            /// </summary>
            internal const string ExportFrom = "Export From";

            /// <summary>
            ///     The setting description for exporting records from a timestamp.
            /// </summary>
            internal const string ExportFromDescription = "The date to export new records from. Updates automatically each time the task runs.";
            
            /// <summary>
            ///     The name for the category setting.
            /// </summary>
            internal const string ExportPostsCategory = "Category";

            /// <summary>
            ///     The description for the category setting.
            /// </summary>
            internal const string ExportPostsCategoryDescription = "Limits the posts returned based on the category slug. Leave blank to export posts with any category.";

            /// <summary>
            ///     The name for the export posts status setting.
            /// </summary>
            internal const string ExportPostsStatus = "Status";

            /// <summary>
            ///     The description for the export posts status setting.
            /// </summary>
            internal const string ExportPostsStatusDescription = "Limits the posts returned based on status. Leave blank to export posts with any status.";

            /// <summary>
            ///     The name for the tag setting.
            /// </summary>
            internal const string ExportPostsTag = "Tag";

            /// <summary>
            ///     The description for the tag setting.
            /// </summary>
            internal const string ExportPostsTagDescription = "Limits the posts returned based on the tag. Leave blank to export posts with any tag.";

            /// <summary>
            ///     The base name for import fail file.
            /// </summary>
            internal const string ImportBaseFailFile = "Fail File";

            /// <summary>
            ///     The base description for import fail file.
            /// </summary>
            internal const string ImportBaseFailFileDescription = "The file to save failed imports to.";

            /// <summary>
            ///     The base name for import input file.
            /// </summary>
            internal const string ImportBaseInputFile = "Input File";

            /// <summary>
            ///     The base description for import input file.
            /// </summary>
            internal const string ImportBaseInputFileDescription = "The file containing the records to import to WordPress.";

            /// <summary>
            ///     The base name for import success file.
            /// </summary>
            internal const string ImportBaseSuccessFile = "Success File";

            /// <summary>
            ///     The base description for import success file.
            /// </summary>
            internal const string ImportBaseSuccessFileDescription = "The file to save successfully imported records to.";
        }

        /// <summary>
        ///     Constants that involve tasks.
        /// </summary>
        internal static class Task
        {
            /// <summary>
            ///     The setting name for downloading comments.
            /// </summary>
            internal const string ExportComments = "Export Comments";

            /// <summary>
            ///     The setting name for downloading pages.
            /// </summary>
            internal const string ExportPages = "Export Pages";

            /// <summary>
            ///     The setting name for downloading posts.
            /// </summary>
            internal const string ExportPosts = "Export Posts";

            /// <summary>
            ///     The setting name for downloading users.
            /// </summary>
            internal const string ExportUsers = "Export Users";
            
            /// <summary>
            ///     The setting name for uploading comments.
            /// </summary>
            internal const string ImportComments = "Import Comments";

            /// <summary>
            ///     The setting name for uploading pages.
            /// </summary>
            internal const string ImportPages = "Import Pages";

            /// <summary>
            ///     The setting name for uploading posts.
            /// </summary>
            internal const string ImportPosts = "Import Posts";

            /// <summary>
            ///     The setting name for uploading users.
            /// </summary>
            internal const string ImportUsers = "Import Users";
        }
    }
}
