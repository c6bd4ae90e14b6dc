/*
 * Holds the fixed text the Zoho CRM tasks share: the API base address and type-name pattern used
 * when building requests and ID lookups, plus the category, labels, descriptions, messages and
 * help paths shown for each task and its settings. The import task, for example, takes its task
 * name and help path from Task and HelpLink, and groups its properties under
 * Category.ZohoSettings. All members are compile-time constants, so a changed value only reaches
 * other assemblies once they are rebuilt.
 */
namespace Quaberia.CRM.ZohoCrm
{
    public static class Consts
    {
        #region Constant Properties

        public const string SystemName = "Zoho CRM (Deprecated)";
        /// <summary>
        /// The module name and method are appended directly, as in ApiUrl + "Accounts" +
        /// "/insertRecords?...", so the trailing slash must stay.
        /// </summary>
        public const string ApiUrl = "https://crm.zoho.com/crm/private/xml/";
        /// <summary>
        /// Has one placeholder for a singular module name. The import task strips a trailing "s"
        /// from the RecordType, so Accounts gives "Quaberia.CRM.ZohoCRM.Objects.Account", and uses
        /// the result as the type key when looking up and caching internal IDs by external ID. A
        /// lookup field named "Contact External Id" fills it with "Contact".
        /// </summary>
        public const string ObjectType = "Quaberia.CRM.ZohoCRM.Objects.{0}";

        public static class Category
        {
            /// <summary>
            /// Property grid category under which the import task groups its settings.
            /// </summary>
            public const string ZohoSettings = "Zoho CRM Settings";
        }

        public static class Connection
        {
            public const string AuthTokenWorkflowVariable = "ZOHO.AuthToken";
            /// <summary>
            /// The login and refresh prompts differ by whether a token is already present; the
            /// remaining messages report connection outcomes.
            /// </summary>
            public const string LoginMessage = "Please enter your email address and password, then click Request to get an authorization token from Zoho CRM.";
            public const string RefeshMessage = "You already have an authourization token. To refresh it, enter your email address and password, then click Request.";
            public const string SuccessMessage = "Successfully connected to Zoho CRM.";
            public const string FailMessage = "Failed to connected to Zoho CRM. Please check your email and password are correct.";
            public const string InvalidToken = "Unable to connect to Zoho CRM, the authorization token is not valid. You can request a new token via the connection manager.";
            public const string NoToken = "Unable to connect to Zoho CRM, no authorization token is specified in the connection. You can request a token via the connection manager.";
        }

        internal static class HelpLink
        {
            /// <summary>
            /// Relative help paths, passed to the HelpLink attribute on each task class.
            /// </summary>
            internal const string Connection = "zoho-crm/connection.html";
            internal const string DownloadRecords = "zoho-crm/export-records.html";
            internal const string UpsertRecords = "zoho-crm/import-records.html";
        }

        public static class Setting
        {
            #region Download Records

            /// <summary>
            /// Settings labels come in pairs, as Name and NameDescription. Several names repeat,
            /// such as "Module Name", because each belongs to a different task.
            /// </summary>
            public const string DownloadRecordsOutputFile = "Output File";
            public const string DownloadRecordsOutputFileDescription = "The XML file to output the exported records to";
            public const string DownloadRecordsDownloadAll = "Export All";
            public const string DownloadRecordsDownloadAllDescription = "Set to true to export all records, or false to only export those created or modified since the date in the 'Export From' setting";
            public const string DownloadRecordsDownloadFrom = "Export From";
            public const string DownloadRecordsDownloadFromDescription = "The date to export new and modified records from. This will update automatically when the task runs";
            public const string DownloadRecordsType = "Module Name";
            public const string DownloadRecordsTypeDescription = "Select the module to export records from";
            public const string DownloadRecordsFilter = "Filter";
            public const string DownloadRecordsFilterDescription = "Specify criteria to filter the exported records e.g. ((Last Name:Smith)AND(Company:Quaberia))OR(Lead Status:Contacted)";
            public const string DownloadRecordsRelatedRecordsType = "Multiple Related Records";
            public const string DownloadRecordsRelatedRecordsTypeDescription = "Export related records from other modules which contain a lookup field for the type of records you are exporting. Enter the Zoho module names you want to export from.";
            public const string DownloadRecordsSingleRelatedRecords = "Single Related Records";
            /// <summary>
            /// Single related records are found through an XPath that yields a foreign ID from each
            /// exported record. The multiple case instead names modules that hold a lookup back to
            /// the exported type.
            /// </summary>
            public const string DownloadRecordsSingleRelatedRecordsDescription = "Exporting a related record from other modules where the foreign ID is present in the data returned. Enter the Zoho module name and XPath to retrieve the foreign ID from the exported records.";

            #endregion

            #region Delete Records

            public const string DeleteRecordsInputFile = "Input File";
            public const string DeleteRecordsInputFileDescription = "The XML file containing the record(s) to delete, in Zoho XML format";
            public const string DeleteRecordsType = "Module Name";
            public const string DeleteRecordsTypeDescription = "Select the module to delete records from";

            #endregion

            #region Upsert Records

            public const string UpsertRecordsInputFile = "Input File";
            public const string UpsertRecordsInputFileDescription = "The XML file containing the record(s) to import, in Zoho XML format";
            public const string UpsertRecordsSuccessFile = "Success File";
            public const string UpsertRecordsSuccessFileDescription = "The XML file to output successfully imported records to";
            public const string UpsertRecordsFailFile = "Fail File";
            public const string UpsertRecordsFailFileDescription = "The XML file to output failed imports to";
            public const string UpsertRecordsTriggerWorkflowRules = "Trigger Workflow Rules";
            public const string UpsertRecordsTriggerWorkflowRulesDescription = "Set to true to trigger workflow rules in Zoho when creating or updating each record";
            public const string UpsertRecordsType = "Module Name";
            public const string UpsertRecordsTypeDescription = "Select the module to import records to";

            #endregion

            /// <summary>
            /// Labels for one single related record entry, pairing a module with the XPath that
            /// finds its foreign ID.
            /// </summary>
            public const string SingleRelatedRecordModuleName = "Module Name";
            public const string SingleRelatedRecordModuleNameDescription = "Select the module to export related records from";
            public const string SingleRelatedRecordXPath = "XPath";
            public const string SingleRelatedRecordXPathDescription = "Enter the XPath to use to get the foreign ID from the exported records.";
        }

        public static class Task
        {
            /// <summary>
            /// UpsertRecords passes "Import Records" to its Task attribute and also sets it as its
            /// default Name.
            /// </summary>
            public const string DeleteRecord = "Delete Records";
            public const string DownloadRecords = "Export Records";
            public const string UpsertRecords = "Import Records";
        }

        #endregion
    }
}
