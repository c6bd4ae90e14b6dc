/*
 * Collects the constants shared by the WooCommerce connector: names of the variables that hold the
 * endpoint and credentials, default setting values and file names, error texts, help page paths,
 * resource names, and the labels and descriptions shown for settings and tasks. The constants are
 * grouped into nested static classes by purpose and marked internal, so only code in this assembly
 * can reference them. Each one is a plain string or int constant with no logic attached. Because
 * many are user-facing texts or names that settings are stored under, changing a value changes
 * what every caller shows or looks up.
 */
namespace Quaberia.Ecommerce.WooCommerce
{
    /// <summary>
    /// Defines common Woo Commerce constants
    /// </summary>
    internal static class Consts
    {
        #region Constants
        /// <summary>
        /// Display name of the connector.
        /// </summary>
        internal const string ConnectorName = "WooCommerce";
        internal const string ConnectorVersion = "Version 2.2+";
        /// <summary>
        /// This and the next two constants are the names of variables holding the endpoint,
        /// consumer key and consumer secret, not the values themselves.
        /// </summary>
        internal const string EndpointVariable = "WooCommerce_Endpoint";
        internal const string ConsumerKeyVariable = "WooCommerce_ConsumerKey";
        internal const string ConsumerSecretVariable = "WooCommerce_ConsumerSecret";
        /// <summary>
        /// In a .NET custom format, T and Z are not format specifiers and are copied as literal
        /// characters, so the format itself does not convert a value to UTC; HH gives a 24-hour
        /// clock, and no fractional seconds are written.
        /// </summary>
        internal const string DateFormat = "yyyy-MM-ddTHH:mm:ssZ";

        /// <summary>
        /// Category names used to group settings when they are shown.
        /// </summary>
        internal static class Category
        {
            internal const string DownloadSettings = "Export Settings";
            internal const string UploadSettings = "Export Settings";
            internal const string ConnectionSettings = "Connection Settings";
        }

        /// <summary>
        /// Default values for the connector's settings.
        /// </summary>
        internal static class Default
        {
            /// <summary>
            /// Default base address; it ends with a slash.
            /// </summary>
            internal const string Endpoint = "https://example.com/wc-api/v2/";
            /// <summary>
            /// Default number of records requested per page.
            /// </summary>
            internal const int PageSize = 10;
            /// <summary>
            /// Default output file names for each export task, one per resource.
            /// </summary>
            internal const string DownloadCustomersOutputFile = "woo_commerce_customers.xml";
            internal const string DownloadOrdersOutputFile = "woo_commerce_orders.xml";
            /// <summary>
            /// Default order status filter; the matching setting description says a blank status
            /// exports orders of any status.
            /// </summary>
            internal const string DownloadOrdersStatus = "processing";
            internal const string DownloadProductsOutputFile = "woo_commerce_products.xml";
            /// <summary>
            /// Import tasks use a pair of files per resource: one for records that were imported
            /// and one for records that failed.
            /// </summary>
            internal const string UpsertCustomersSuccessFile = "woo_commerce_customer_import_success.xml";
            internal const string UpsertCustomersFailFile = "woo_commerce_customer_import_fail.xml";
            internal const string UpsertOrdersSuccessFile = "woo_commerce_order_import_success.xml";
            internal const string UpsertOrdersFailFile = "woo_commerce_order_import_fail.xml";
            internal const string UpsertProductsSuccessFile = "woo_commerce_product_import_success.xml";
            internal const string UpsertProductsFailFile = "woo_commerce_product_import_fail.xml";
        }

        internal static class Error
        {
            /// <summary>
            /// Error messages shown when the connection or a response cannot be used.
            /// </summary>
            internal const string InvalidConnection = "The connection to WooCommerce is not valid. Please ensure you have provided all of the required information.";
            internal const string NoConnection = "There is no WooCommerce connection stored in the task.";
            internal const string FailedToConnect = "An error occurred while attempting to connect to WooCommerce.";
            internal const string FailedToParseResponse = "Failed to parse the response from WooCommerce.";
            /// <summary>
            /// {0} is a composite-format placeholder for the record ID, so this text has to go
            /// through string.Format with an argument; formatting it with no arguments throws a
            /// FormatException.
            /// </summary>
            internal const string RecordFailedPreValidation = "The record with ID '{0}' failed validation, and was not uploaded to WooCommerce.";
        }

        /// <summary>
        /// Relative help page paths, one per task plus one for the connection, all without a
        /// leading slash.
        /// </summary>
        internal static class HelpLink
        {
            internal const string Connection = "woocommerce/connection.html";
            internal const string DownloadCustomers = "woocommerce/export-customers.html";
            internal const string DownloadOrders = "woocommerce/export-orders.html";
            internal const string DownloadProducts = "woocommerce/export-products.html";
            internal const string UpsertCustomers = "woocommerce/import-customers.html";
            internal const string UpsertOrders = "woocommerce/import-orders.html";
            internal const string UpsertProducts = "woocommerce/import-products.html";
        }

        /// <summary>
        /// Lower-case resource names for customers, orders and products.
        /// </summary>
        internal static class Resources
        {
            internal const string Customers = "customers";
            internal const string Orders = "orders";
            internal const string Products = "products";
        }

        /// <summary>
        /// Setting labels, each followed by a Description constant that holds the help text for the
        /// label before it.
        /// </summary>
        internal static class Setting
        {
            internal const string DownloadBaseConnection = "WooCommerce Connection";
            internal const string DownloadBaseConnectionDescription = "The connection details for WooCommerce.";
            internal const string DownloadBaseDownloadMeta = "Export Meta Data";
            internal const string DownloadBaseDownloadMetaDescription = "Set to true to include resource meta data in the results returned.";
            internal const string DownloadBaseDownloadSettings = "Export Setting";
            internal const string DownloadBaseDownloadSettingsDescription = "Choose what records should be exported.";
            internal const string DownloadBaseOutputFile = "Output File";
            internal const string DownloadBaseOutputFileDescription = "The file to save the exported records to.";
            internal const string DownloadBasePageSize = "Page Size";
            internal const string DownloadBasePageSizeDescription = "The number of records to export per page.";
            internal const string DownloadBaseRecordIds = "Record IDs";
            /// <summary>
            /// The description states that a list of record IDs takes precedence over the export
            /// settings.
            /// </summary>
            internal const string DownloadBaseRecordIdsDescription = "Enter a comma separated list of IDs of specific records to export. This will override the Export Settings.";
            internal const string DownloadOrdersOrderStatus = "Order Status";
            internal const string DownloadOrdersOrderStatusDescription = "The status to filter the order export on. Leave blank to export order with any status.";
            internal const string DownloadSettingsDateCreated = "Date Created";
            internal const string DownloadSettingsDateCreatedDescription = "Used when exporting new records.";
            internal const string DownloadSettingsDateModified = "Date Modified";
            internal const string DownloadSettingsDateModifiedDescription = "Used when exporting modified records.";
            /// <summary>
            /// Label for the choice between exporting modified, new or all records; the Date
            /// Created and Date Modified settings above describe which of these choices they apply
            /// to.
            /// </summary>
            internal const string DownloadSettingsExportType = "Export Modified, New or All Records";
            internal const string DownloadSettingsExportTypeDescription = "If modified, new or all records should be exported.";
            internal const string UploadBaseInputFile = "Input File";
            internal const string UploadBaseInputFileDescription = "The file containing the records to import to WooCommerce.";
            internal const string UploadBaseSuccessFile = "Success File";
            internal const string UploadBaseSuccessFileDescription = "The file to save successfully imported records to.";
            internal const string UploadBaseFailFile = "Fail File";
            internal const string UploadBaseFailFileDescription = "The file to save records which failed to import.";
        }

        /// <summary>
        /// Task display names: the Download constants read as Export and the Upsert constants read
        /// as Import.
        /// </summary>
        internal static class Task
        {
            internal const string DownloadCustomers = "Export Customers";
            internal const string DownloadOrders = "Export Orders";
            internal const string DownloadProducts = "Export Products";
            internal const string UpsertCustomers = "Import Customers";
            internal const string UpsertOrders = "Import Orders";
            internal const string UpsertProducts = "Import Products";
        }
        #endregion
    }
}
