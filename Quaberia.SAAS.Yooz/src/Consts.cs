/*
 * Holds the fixed strings shared across the integration. These include the default service address
 * and the relative OAuth and API paths, the client id and header names, and placeholder codes.
 * They also include file name formats and file type names, help page paths, and the display names
 * and descriptions of settings and tasks. The Api values are combined with a connection's base URL
 * when building the token and API addresses. The setting descriptions explain the bracketed
 * placeholder codes.
 */
namespace Quaberia.SAAS.Yooz
{
    public static class Consts
    {
        /// <summary>
        /// Appears in log text and error messages, and is passed to SaveToFile for both requests
        /// and responses.
        /// </summary>
        public const string SystemName = "Yooz";

        internal static class Api
        {
            /// <summary>
            /// Ends with "/", so relative endpoints resolved against it keep the whole base.
            /// </summary>
            internal const string DefaultBaseUrl = "https://eu1.getyooz.com/";
            /// <summary>
            /// Has no leading slash, so it resolves under the base URL's path instead of replacing
            /// it.
            /// </summary>
            internal const string OAuthEndpoint = "auth/realms/yooz/protocol/openid-connect/token";
            internal const string ApiEndpoint = "yooz/v2/api";
            /// <summary>
            /// Sent as client_id in the password-grant token request.
            /// </summary>
            internal const string ClientId = "yooz-stats";
            internal const string Realm = "yooz";
            /// <summary>
            /// Name of the request header that carries the connection's application id on every API
            /// call.
            /// </summary>
            internal const string ApplicationIdHeader = "applicationId";
            /// <summary>
            /// Bracketed placeholder values that the setting descriptions below give as choices.
            /// They stand for all organisations, for any export configuration and for the default
            /// import configuration respectively.
            /// </summary>
            internal const string GlobalOrgCode = "[Global]";
            internal const string AnyExportConfigsCode = "[Any]";
            internal const string DefaultImportConfigCode = "[Default]";
        }

        internal static class Category
        {
            internal const string YoozSettings = "Yooz Settings";
        }

        internal static class Default
        {
            /// <summary>
            /// {0} is a composite format placeholder; formatting with "import_feedback" gives
            /// "yooz_import_feedback_success.xml".
            /// </summary>
            internal const string SuccessFileFormat = "yooz_{0}_success.xml";
            internal const string FailFileFormat = "yooz_{0}_fail.xml";
            internal const string ImportFeedbackFileType = "import_feedback";
            internal const string ImportMasterDataFileType = "import_master_data";
            internal const string ImportPurchaseOrders = "import_purchase_orders";
            internal const string MarkFilesAsDownloadedFileType = "mark_files_as_downloaded";
        }

        internal static class Error
        {
            /// <summary>
            /// GetDataFromResponse appends RestSharp's error message to this text when a response
            /// exists.
            /// </summary>
            internal const string FailedToParseResponse = "Failed to parse the response from the Yooz API.";
        }

        internal static class HelpLink
        {
            /// <summary>
            /// The help paths are relative and joined at compile time, so Connection is
            /// "yooz/connection.html".
            /// </summary>
            internal const string BaseUrl = "yooz/";
            internal const string Connection = BaseUrl + "connection.html";
            internal const string ExportFiles = BaseUrl + "export-files.html";
            internal const string ImportFeedback = BaseUrl + "import-feedback.html";
            internal const string ImportMasterData = BaseUrl + "import-master-data.html";
            internal const string ImportPurchaseOrders = BaseUrl + "import-purchase-orders.html";
            internal const string MarkFilesAsDownloaded = BaseUrl + "mark-files-as-downloaded.html";
        }

    /// <summary>
    /// Display names of settings, each paired with the description text shown with it.
    /// </summary>
    internal static class Setting
        {
            internal const string Connection = "Yooz Connection";
            internal const string ConnectionDescription = "The connection details for your Yooz account";
            internal const string DownloadAllFiles = "Download All Files";
            internal const string DownloadAllFilesDescription = "Set to true to download all files, or false to skip any files that are marked as downloaded in Yooz";
            internal const string ExportConfigurationCode = "Export Configuration Code";
            internal const string ExportConfigurationCodeDescription = "Filter the export based on the export configuration that was used to produce the export files, or choose [Any]  " +
                "to download files from all export configurations";
            internal const string ImportConfigurationCode = "Import Configuration Code";
            internal const string ImportConfigurationCodeDescription = "Select the Yooz import configuration to use when importing the file, or choose [Default] to apply the default configuration based on the file extension";
            internal const string MarkFilesAsDownloaded = "Mark Files As Downloaded";
            internal const string MarkFilesAsDownloadedDescription = "Set to true to automatically mark the exported files as downloaded within Yooz";
            internal const string OutputFolder = "Output Folder";
            internal const string OutputFolderDescription = "The folder to output the files that were exported from Yooz";
            internal const string OrganisationCode = "Organisation Code";
            /// <summary>
            /// The "[Global]" choice here matches Api.GlobalOrgCode.
            /// </summary>
            internal const string OrganisationCodeDescription = "Select the Yooz organisation to import data to or export data from, or choose [Global] for all organisations";
            internal const string OverwriteFiles = "Overwrite Files";
            internal const string OverwriteFilesDescription = "Set to true to allow the task to overwrite the local copy of the file if it already exists, or false to prevent this";
            internal const string PageSize = "Page Size";
            /// <summary>
            /// Caps how many records go to the API in one batch.
            /// </summary>
            internal const string PageSizeDescription = "The maximum number of records to send to the Yooz API in a single batch";
        }

        internal static class Task
        {
            /// <summary>
            /// Display names of the available tasks, matching the help pages listed above.
            /// </summary>
            internal const string ExportFiles = "Export Files";
            internal const string ImportFeedback = "Import Feedback";
            internal const string ImportMasterData = "Import Master Data";
            internal const string ImportPurchaseOrders = "Import Purchase Orders";
            internal const string MarkFilesAsDownloaded = "Mark Files As Downloaded";
        }
    }
}
