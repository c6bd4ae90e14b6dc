/*
 * Holds the fixed strings and timing value for the Royal Mail integration, grouped into nested
 * static classes by use: API connection, default naming, errors, help pages, setting labels and
 * task names. All are internal compile-time constants, so they are fixed at build and visible only
 * inside this assembly.
 */
namespace Quaberia.SAAS.RoyalMail
{
    internal static class Consts
    {
        internal const string SystemName = "Royal Mail";

        internal static class Api
        {
            internal const string BaseUrl = "https://api.royalmail.net";

            /// <summary>
            /// HTTP header names are matched by exact text, so their spelling must not change.
            /// </summary>
            internal const string ClientIdHeader = "X-IBM-Client-Id";
            internal const string ClientSecretHeader = "X-IBM-Client-Secret";
            internal const string AcceptRmgTermsHeader = "X-Accept-RMG-Terms";

            /// <summary>
            /// 15000 milliseconds is 15 seconds.
            /// </summary>
            internal const int ThrottlingWaitTimeMilliseconds = 15000;
        }

        internal static class Default
        {
            /// <summary>
            /// Composite format string: {0} is filled by string.Format, so an argument of "abc"
            /// gives royal_mail_export_abc.xml.
            /// </summary>
            internal const string OutputFileFormat = "royal_mail_export_{0}.xml";

            internal const string TrackingSummariesDataType = "tracking_summaries";
        }

        internal static class Error
        {
            internal const string FailedToParseResponse = "Failed to parse the response from the Royal Mail API.";

            internal const string InvalidConnection = "The Royal Mail connection is invalid. Please ensure both a Client ID and Client Secret are provided.";
        }

        internal static class HelpLink
        {
            internal const string BaseUrl = "https://docs.quaberia.com/workflow/royal-mail/";

            internal const string ExportTrackingSummaries = @"https://docs.quaberia.com/workflow/royal-mail/export-tracking-summaries.html";
        }

        internal static class Setting
        {
            internal const string Connection = "Royal Mail Connection";
            internal const string ConnectionDescription = "The connection details for Royal Mail";

            internal const string ClientId = "Client ID";
            internal const string ClientIdDescription = "Enter the Client ID provided by Royal Mail";

            internal const string ClientSecret = "Client Secret";
            internal const string ClientSecretDescription = "Enter the Client Secret provided by Royal Mail";

            internal const string TrackingNumbers = "Tracking Numbers";
            /// <summary>
            /// GetSummary joins its ids with commas in the same way, and throws if more than 30 are
            /// given.
            /// </summary>
            internal const string TrackingNumbersDescription = "The comma separated list of tracking numbers to fetch summaries of from Royal Mail.";
        }

        internal static class Task
        {
            internal const string ExportTrackingSummaries = "Export Tracking Summaries";
        }
    }
}
