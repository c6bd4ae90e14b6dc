namespace Quaberia.CRM.HubSpot
{
    /// <summary>
    /// Fixed names, URLs and settings shared across the connector.
    /// </summary>
    public static class Consts
    {
        public const string SystemName = "HubSpot";

        public static class Api
        {
            internal const string BaseUrl = "https://api.hubapi.com/";

            internal const string AuthorizationUrl = "https://app.hubspot.com/oauth/authorize";

            internal const string TokenUrl = "https://api.hubapi.com/oauth/v1/token";

            /// <summary>
            /// Must match exactly the redirect URL registered for the OAuth app, or the
            /// authorization step fails.
            /// </summary>
            internal const string RedirectUrl = "https://www.vendor.example";

            // Note: this is deliberately hard-coded into the app as we cannot risk showing this
            // to the customer. It's ok to store the Client ID in the application but it should be kept secret.
            internal const string ClientId = "YOUR_CLIENT_ID";

            // Note: this is deliberately hard-coded into the app as we do not want the consumer of the
            // API to know the client secret. It's ok to store Client ID in the file, but not the client secret.
            internal const string ClientSecret = "YOUR_CLIENT_SECRET";

            // SCOPE DEFINITIONS

            // these sets should be joined with a space as a separator for the URL parameter
            internal const string ObjectReadWriteScopeList = "companies contacts deals line_items marketing_events quotes";
            /// <summary>
            /// Optional scopes are kept apart from the required ones so the two lists can be
            /// requested separately.
            /// </summary>
            internal const string ObjectReadWriteScopeListOptional = "custom";

            /// <summary>
            /// These use the same space-separated format as the object scope lists.
            /// </summary>
            internal const string OtherScopeList =
                "crm.objects.invoices.read crm.objects.owners.read e-commerce sales-email-read tickets";
            internal const string OtherScopeListOptional =
                "crm.objects.commercepayments.read crm.objects.feedback_submissions.read crm.objects.subscriptions.read";

            /// <summary>
            /// Format for values that carry only a date.
            /// </summary>
            internal const string DateFormat = "yyyy-MM-dd";

            /// <summary>
            /// The Z and T are literal characters, so the value must be in UTC before it is
            /// formatted with this string.
            /// </summary>
            internal const string DateTimeFormat = "yyyy-MM-ddTHH:mm:ss.fffZ";

            /// <summary>
            /// Names of the rate-limit response headers read when throttling requests.
            /// </summary>
            internal const string RateLimitIntervalHeader = "X-HubSpot-RateLimit-Interval-Milliseconds";
            internal const string RateLimitMaxHeader = "X-HubSpot-RateLimit-Max";
            internal const string RateLimitRemainingHeader = "X-HubSpot-RateLimit-Remaining";

            // the standard object types as a string where each object type is
            // in the format of "ObjectTypeSingular:ObjectTypeLabel:ObjectTypeId" and multiple
            // object types are separated by a comma
            internal const string StandardObjectTypeIds = "Call:Calls:0-48,Communication:Communications:0-18," +
                "Company:Companies:0-2,Contact:Contacts:0-1,Deal:Deals:0-3,Discount:Discounts:discounts,Email:Emails:0-49," +
                "Fee:Fees:fees,Feedback submission:Feedback submissions:0-19,Invoice:Invoices:invoice,Line item:Line items:0-8," +
                "Meeting:Meetings:0-47,Note:Notes:0-4,Payment:Payments:commerce_payments,Postal mail:Postal mail:0-116," +
                "Product:Products:0-7,Quote:Quotes: 0-14,Subscription:Subscriptions:subscriptions,Task:Tasks:0-27,Tax:Taxes:taxes," +
                "Ticket:Tickets:0-5";
        }

        /// <summary>
        /// Default file names used by the import and export tasks.
        /// </summary>
        internal static class Default
        {
            internal const string OutputFile = "hubspot_export_objects.xml";

            internal const string InputFile = "hubspot_import_objects.xml";
            internal const string SuccessFile = "hubspot_import_objects_success.xml";
            internal const string FailFile = "hubspot_import_objects_fail.xml";

            /// <summary>
            /// Default object type name used when none is chosen.
            /// </summary>
            internal const string ContactsDataType = "contacts";
        }

        internal static class Error
        {
            internal const string FailedToParseResponse = "Failed to parse the response from the HubSpot API.";
        }

        /// <summary>
        /// The help links that are shown in the UI dialog when viewing the properties of a particular task.
        /// </summary>
        internal static class HelpLink
        {
            /// <summary>
            /// Paths relative to the help root; each page sits under BaseUrl.
            /// </summary>
            internal const string BaseUrl = "hubspot/";

            internal const string Connection = "hubspot/connection.html";
            internal const string ExportObjects = "hubspot/export-objects.html";
            internal const string ImportObjects = "hubspot/import-objects.html";
        }

        /// <summary>
        /// The names of the properties (i.e. settings) configured by the consumer of the API on the respective tasks.
        /// </summary>
        internal static class Setting
        {
            /// <summary>
            /// Each setting is paired with a description that is shown in the settings dialog.
            /// </summary>
            internal const string Associations = "Associations";
            internal const string AssociationsDescription = "Used to export associated objects from HubSpot.";

            internal const string Connection = "HubSpot Connection";
            internal const string ConnectionDescription = "The connection details for HubSpot.";

            internal const string ExportSettings = "Export Settings";
            internal const string ExportSettingsDescription = "Used to determine whether new, modified or all records will be exported.";

            internal const string FilterGroups = "Filter Groups";
            internal const string FilterGroupsDescription = "The filtering to apply to the records. Groups are combined using OR, filters are combined using AND.";

            internal const string ObjectSettings = "Object Settings";
            internal const string ObjectSettingsDescription = "Configure the object type, properties and associations to export from HubSpot.";

            internal const string ObjectType = "Object Type";
            internal const string ObjectTypeDescription = "Select an object type to export from HubSpot.";

            /// <summary>
            /// The page size must stay within the maximum of 100 stated in its description.
            /// </summary>
            internal const string PageSize = "Page Size";
            internal const string PageSizeDescription = "The number of records to download per page. The maximum is 100.";

            internal const string Properties = "Properties";
            internal const string PropertiesDescription = "The list of properties (i.e. fields) to export for each record.";
        }

        /// <summary>
        /// The names of the tasks available for this connector.
        /// </summary>
        internal static class Task
        {
            /// <summary>
            /// These task names are shown to users, so renaming one changes what users see.
            /// </summary>
            internal const string ExportObjects = "Export Objects";
            internal const string ImportObjects = "Import Objects";
        }
    }
}
