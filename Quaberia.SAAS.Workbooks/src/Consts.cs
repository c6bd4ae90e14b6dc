/*
 * Holds the connector's fixed strings and defaults, grouped into nested static classes: default
 * operation and comparison, field names, help page paths, setting labels with their help text, and
 * task names. Each setting label sits next to a matching Description constant holding the text
 * shown for it. Help links are built by string concatenation at compile time, so changing a prefix
 * changes every path built from it.
 */
using Quaberia.SAAS.Workbooks.Enums;

namespace Quaberia.SAAS.Workbooks
{
    internal static class Consts
    {
        internal const string ConnectorName = "Workbooks";

        internal static class Defaults
        {
            /// <summary>
            /// Upsert is the default operation, one of the three values OperationType offers.
            /// </summary>
            internal const OperationType Operation = OperationType.Upsert;
            /// <summary>
            /// Equals is the default comparison, which GetComparisonOperator turns into the "eq"
            /// token.
            /// </summary>
            internal const ComparisonType Comparison = ComparisonType.Equals;
            internal const string IDField = "id";
            /// <summary>
            /// KeyField is an alias of IDField, so both resolve to "id" and changing IDField moves
            /// the key field as well.
            /// </summary>
            internal const string KeyField = IDField;
            internal const string LockVersionField = "lock_version";
            /// <summary>
            /// Method is a plain uppercase string and is not tied to OperationType, so renaming
            /// enum members does not change it.
            /// </summary>
            internal const string Method = "CREATE";
            internal const string MethodField = "method";
        }

        internal static class HelpLinks
        {
            /// <summary>
            /// Relative prefix shared by the help paths below, for example Connection becomes
            /// "workbooks/connection.html".
            /// </summary>
            internal const string BaseHelpLink = "workbooks";

            internal const string Connection = BaseHelpLink + "/connection.html";
            /// <summary>
            /// Unlike its siblings, this value is a complete literal and is not built from
            /// BaseHelpLink.
            /// </summary>
            internal const string DeveloperDocumentation = "https://docs.quaberia.example/workflow/developers/workbooks/workbooks-record.html";

            internal static class Tasks
            {
                /// <summary>
                /// Task help paths reuse the same prefix, so they follow any change to
                /// BaseHelpLink.
                /// </summary>
                internal const string ImportRecords = BaseHelpLink + "/import-records.html";
                internal const string ExportRecords = BaseHelpLink + "/export-records.html";
            }
        }

        internal static class Settings
        {
            internal const string Actions = "Actions";
            /// <summary>
            /// The example gives the expected endpoint shape of an area and a name separated by a
            /// slash.
            /// </summary>
            internal const string ActionsDescription = "A list of endpoints you would like to retrieve data from. For example, 'crm/party_locations', to get locations related to the returned data.";

            internal const string BatchImports = "Batch Imports";
            internal const string BatchImportsDescription = "Optionally enable batch importing into Workbooks";

            internal const string Columns = "Columns";
            internal const string ColumnsDescription = "Optionally filter the columns returned from the Workbooks API. For API reference, login to Workbooks and navigate to Configuration -> Automation -> API Reference";

            internal const string Endpoint = "Endpoint";
            internal const string EndpointDescription = "The name of the endpoint you would like to retrieve data from. For example, 'crm/organisations', to get Workbooks organisations.";

            internal const string Filters = "Filters";
            internal const string FiltersDescription = "Optionally filter the records returned from the Workbooks API.";

            internal const string Limit = "Limit";
            internal const string LimitDescription = "Limit the number of records returned per page.";

            internal const string Relationships = "Relationships";
            internal const string RelationshipsDescription = "Optionally export related records using relationships.";

            /// <summary>
            /// Batch options for imports; per the description text, a single failed record fails
            /// its whole batch.
            /// </summary>
            internal static class BatchSettings
            {
                internal const string Enabled = "Enabled";
                internal const string EnabledDescription = "Set to true in order to import your records in batches. This is recommended for large imports. Please note, if one of the records in the batch fails then the entire batch will fail.";

                internal const string BatchTotal = "Batch Total";
                internal const string BatchTotalDescription = "The number of records to process per batch.";
            }

            /// <summary>
            /// CreatedSince applies when the export type is New and UpdatedSince when it is
            /// Modified, matching the ExportType enum members.
            /// </summary>
            internal static class FilterSettings
            {
                internal const string CreatedSince = "Created Since";
                internal const string CreatedSinceDescription = "When the 'Export Type' option is set to 'New', filter out records created before this date.";

                internal const string ExportType = "Export Type";
                internal const string ExportTypeDescription = "Optionally export new, modified or all records from Workbooks.";

                internal const string Field = "Field";
                internal const string FieldDescription = "The name of the field you would like to filter on.";

                internal const string Comparison = "Comparison";
                /// <summary>
                /// The example uses the "eq" token, which is the Description of
                /// ComparisonType.Equals.
                /// </summary>
                internal const string ComparisonDescription = "The operator to use when filtering, e.g name eq 'Quaberia Software'";

                internal const string UpdatedSince = "Updated Since";
                internal const string UpdatedSinceDescription = "When the 'Export Type' is set to 'Modified', filter out records updated before this date.";

                internal const string Value = "Value";
                internal const string ValueDescription = "The value you would like to filter.";
            }
        }

        /// <summary>
        /// Display names for the two tasks, paired with the paths in HelpLinks.Tasks.
        /// </summary>
        internal static class Tasks
        {
            internal const string ImportRecords = "Import Records";
            internal const string ExportRecords = "Export Records";
        }
    }
}
