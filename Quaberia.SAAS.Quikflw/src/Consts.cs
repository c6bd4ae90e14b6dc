/*
 * Holds the connector's constants: the name shown for the remote system, the live and sandbox base
 * addresses, default file names, help-page links, setting labels with their descriptions, and task
 * names. All are const, so C# embeds their values where they are used; changing the public
 * SystemName means rebuilding any other assembly that reads it.
 */
namespace Quaberia.SAAS.Quikflw
{
    public static class Consts
    {
        /// <summary>
        /// Used in user-facing text, such as the ProductApi error message and the export status
        /// description below.
        /// </summary>
        public const string SystemName = "Zigaflow";

        /// <summary>
        /// Both base addresses end with a slash after a version segment, which fits the relative
        /// resource paths like products and quotations/{Id} used by the API classes.
        /// QuikflwEnvironment has one member for each address.
        /// </summary>
        internal static class Api
        {
            internal const string ApiUrl = "https://api.quikflw.com/v1/";
            internal const string SandboxApiUrl = "https://api.sandbox.quikflw.com/v1/";
        }

        /// <summary>
        /// Bare default file names, without a path, for the export output and for the success and
        /// fail results of the two imports named in Tasks.
        /// </summary>
        internal static class Default
        {
            internal const string ExportQuotationsOutputFile = "zigaflow_export_quotations.xml";
            internal const string ImportProductsSuccessFile = "zigaflow_import_products_success.xml";
            internal const string ImportProductsFailFile = "zigaflow_import_products_fail.xml";
            internal const string ImportProductPricesSuccessFile = "zigaflow_import_product_prices_success.xml";
            internal const string ImportProductPricesFailFile = "zigaflow_import_product_prices_fail.xml";
        }

        /// <summary>
        /// Links to the help pages for connection, quotation export and product import.
        /// </summary>
        internal static class HelpLink
        {
            private const string BaseUrl = "https://docs.quaberia.com/workflow/documentation/zigaflow";

            internal const string Connection =
                "https://docs.quaberia.com/workflow/documentation/zigaflow/connection.html";

            internal const string ExportQuotations =
                "https://docs.quaberia.com/workflow/documentation/zigaflow/export-quotations.html";

            internal const string ImportProducts =
                "https://docs.quaberia.com/workflow/documentation/zigaflow/import-products.html";
        }

        /// <summary>
        /// Each setting label is paired with a matching Description constant that holds its help
        /// text.
        /// </summary>
        internal static class Setting
        {
            internal const string ExportBaseOutputFile = "Output File";

            internal const string ExportBaseOutputFileDescription = "The file to save the exported records to.";

            internal const string ImportBaseImportFile = "Input File";

            internal const string ImportBaseImportFileDescription =
                "The file containing the records to upload to Zigaflow";

            internal const string ImportBaseFailFile = "Fail File";

            internal const string ImportBaseFailFileDescription = "The file to save records which failed to upload.";

            internal const string ImportBaseSuccessFile = "Success File";

            internal const string ImportBaseSuccessFileDescription =
                "The file to save successfully uploaded records to.";

            internal const string ExportSettingsDateCreated = "Date Created";

            internal const string ExportSettingsDateCreatedDescription = "Used when exporting new records.";

            internal const string ExportSettingsDateModified = "Date Modified";

            internal const string ExportSettingsDateModifiedDescription = "Used when exporting modified records.";

            internal const string ExportSettingsExportType = "Export Modified, New or All Records";

            internal const string ExportSettingsExportTypeDescription =
                "If modified, new or all records should be exported.";

            internal const string ExportSettingsExportStatus = "Export Status";

            /// <summary>
            /// SystemName is joined into this text by constant concatenation, so renaming the
            /// system updates this text as well.
            /// </summary>
            internal const string ExportSettingsExportStatusDescription =
                "Status of the " + SystemName + " Quotation. Supported Quaberia Object Types: Static, Variable, List.";
        }

        /// <summary>
        /// Display names for the three tasks, matching the export file and the two pairs of import
        /// files in Default.
        /// </summary>
        internal static class Tasks
        {
            internal const string ExportQuotations = "Export Quotations";

            internal const string ImportProducts = "Import Products";

            internal const string ImportProductPrices = "Import Product Prices";
        }
    }
}
