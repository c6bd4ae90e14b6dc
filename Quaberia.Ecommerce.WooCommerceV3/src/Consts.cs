/*
 * Collects the WooCommerce connector's fixed strings and one number, grouped into nested static
 * classes by purpose: connector identity and API details, setting categories, defaults, error
 * messages, help page paths, REST resource names, setting labels with their help text, and task
 * names. Every member is an internal const, so it is visible only inside this assembly and its
 * value is compiled into each place that reads it. The classes hold no state and need no setup or
 * call order. Setting labels and their help text sit side by side as pairs named X and
 * XDescription.
 */
namespace Quaberia.Ecommerce.WooCommerceV3
{
    internal static class Consts
    {
        internal const string ConnectorName = "WooCommerce";
        internal const string ConnectorVersion = "Version 3.5+";
        /// <summary>
        /// These three are names for the endpoint and credential values, not the values themselves,
        /// so no key or secret is stored in this class.
        /// </summary>
        internal const string EndpointVariable = "WooCommerce_Endpoint";
        internal const string ConsumerKeyVariable = "WooCommerce_ConsumerKey";
        internal const string ConsumerSecretVariable = "WooCommerce_ConsumerSecret";
        /// <summary>
        /// This is the version 3 namespace segment of the WooCommerce REST API. It has no leading
        /// or trailing slash, so any code that joins it into a URL path must add the separators.
        /// </summary>
        internal const string WooCommerceNamespace = "wc/v3";
        /// <summary>
        /// In .NET custom date formats, T and Z are not specifiers and are copied literally. A
        /// value formatted with this string is therefore only truly UTC if it was already UTC. The
        /// pattern carries no fractional seconds and no offset.
        /// </summary>
        internal const string DateFormat = "yyyy-MM-ddTHH:mm:ssZ";

        /// <summary>
        /// Group headings that split the options into export, import and connection settings.
        /// </summary>
        internal static class Category
        {
            internal const string ExportSettings = "Export Settings";
            internal const string ImportSettings = "Import Settings";
            internal const string ConnectionSettings = "Connection Settings";
        }

        /// <summary>
        /// These are fallback values. Each output, success or fail file is a bare XML file name
        /// with no folder, so .NET resolves it against the current working directory when it is
        /// opened as a path.
        /// </summary>
        internal static class Default
        {
            internal const string Endpoint = "https://example.com/";
            /// <summary>
            /// This is the default for the Page Size setting, counted in records per page.
            /// </summary>
            internal const int PageSize = 20;
            internal const string DownloadCustomersOutputFile = "woo_commerce_export_customers.xml";
            internal const string DownloadOrdersOutputFile = "woo_commerce_export_orders.xml";
            /// <summary>
            /// An order status value. The Order Status description says a blank value exports every
            /// status, so this default narrows the export to one status unless it is cleared.
            /// </summary>
            internal const string DownloadOrdersStatus = "processing";
            internal const string DownloadProductsOutputFile = "woo_commerce_export_products.xml";
            internal const string DownloadRefundsOutputFile = "woo_commerce_export_refunds.xml";
            internal const string UpsertCustomersSuccessFile = "woo_commerce_import_customers_success.xml";
            internal const string UpsertCustomersFailFile = "woo_commerce_import_customers_fail.xml";
            internal const string UpsertOrdersSuccessFile = "woo_commerce_import_orders_success.xml";
            internal const string UpsertOrdersFailFile = "woo_commerce_import_orders_fail.xml";
            internal const string UpsertProductsSuccessFile = "woo_commerce_import_products_success.xml";
            internal const string UpsertProductsFailFile = "woo_commerce_import_products_fail.xml";
        }

        /// <summary>
        /// Messages meant to be shown to the user when a connection or import step fails.
        /// </summary>
        internal static class Error
        {
            internal const string InvalidConnection = 
                "The connection to WooCommerce is not valid. Please ensure you have provided all of the required information.";
            internal const string NoConnection = "There is no WooCommerce connection stored in the task.";
            internal const string WooCommerceApiNotAvailable = "The WooCommerce REST API v2 was not found on the website. " +
                "Please make sure the website is is running WordPress v4.4 or later and WooCommerce v3.0.0 or later.";
            internal const string FailedToConnect = "An error occurred while attempting to connect to WooCommerce.";
            internal const string FailedToParseResponse = "Failed to parse the response from WooCommerce.";
            /// <summary>
            /// This is a composite format string whose {0} takes the record ID. It must go through
            /// string.Format or a similar call with at least one argument; otherwise a
            /// FormatException is raised.
            /// </summary>
            internal const string RecordFailedPreValidation =
                "The record with ID '{0}' failed validation, and was not imported into WooCommerce.";
        }

        /// <summary>
        /// Relative help page paths with no leading slash: one for the connection and one for each
        /// of the seven export and import tasks.
        /// </summary>
        internal static class HelpLink
        {
            internal const string Connection = "woocommerce-v3/connection.html";
            internal const string DownloadCustomers = "woocommerce-v3/export-customers.html";
            internal const string DownloadOrders = "woocommerce-v3/export-orders.html";
            internal const string DownloadProducts = "woocommerce-v3/export-products.html";
            internal const string DownloadRefunds = "woocommerce-v3/export-refunds.html";
            internal const string UpsertCustomers = "woocommerce-v3/import-customers.html";
            internal const string UpsertOrders = "woocommerce-v3/import-orders.html";
            internal const string UpsertProducts = "woocommerce-v3/import-products.html";
        }

        /// <summary>
        /// Lower-case resource names from the WooCommerce REST API. In that API, refunds sit under
        /// an order and variations under a product, so those two are nested path segments rather
        /// than top-level ones.
        /// </summary>
        internal static class Resources
        {
            internal const string Customers = "customers";
            internal const string Orders = "orders";
            internal const string Products = "products";
            internal const string Refunds = "refunds";
            internal const string Variations = "variations";
        }

        /// <summary>
        /// Labels are display text, so two settings may share one. DownloadCustomersRole and
        /// UpsertCustomersRole both read Role but are separate constants, so editing one leaves the
        /// other unchanged.
        /// </summary>
        internal static class Setting
        {
            internal const string DownloadBaseExportSettings = "Export Setting";
            internal const string DownloadBaseExportSettingsDescription = "Choose what records should be exported.";
            internal const string DownloadBaseOutputFile = "Output File";
            internal const string DownloadBaseOutputFileDescription = "The file to save the exported records to.";
            internal const string DownloadBasePageSize = "Page Size";
            internal const string DownloadBasePageSizeDescription = "The number of records to export per page.";
            internal const string DownloadBaseRecordIds = "Record IDs";
            internal const string DownloadBaseRecordIdsDescription =
                "To export specific records, enter a comma separated list of the record IDs here.";
            internal const string DownloadCustomersRole = "Role";
            /// <summary>
            /// The behaviour described here, where 'all' matches any role and a blank value means
            /// 'customer', is only help text; this class does not apply it.
            /// </summary>
            internal const string DownloadCustomersRoleDescription = "The role to filter the users by. " +
                "Use 'all' to export users of any role. Will default to 'customer' if left blank.";
            internal const string DownloadOrdersOrderStatus = "Order Status";
            internal const string DownloadOrdersOrderStatusDescription =
                "The status to filter the order export on. Leave blank to export orders with any status.";
            internal const string DownloadOrdersExportCustomers = "Export Customers";
            internal const string DownloadOrdersExportCustomersDescription =
                "Set to true to export the related customer information for each order.";
            internal const string DownloadOrdersExportOrderNotes = "Export Order Notes";
            internal const string DownloadOrdersExportOrderNotesDescription =
                "Set to true to export the related notes for each order.";
            internal const string DownloadProductsExportVariations = "Export Variations";
            internal const string DownloadProductsExportVariationsDescription =
                "Set to true to export the product variations associated with each variable product.";
            internal const string DownloadRefundsOrderStatus = "Refund Order Status";
            internal const string DownloadRefundsOrderStatusDescription =
                "The status to filter the order export on to return refunded orders.";
            /// <summary>
            /// According to their descriptions, Date Created and Date Modified go with the export
            /// type choice below: new records use the created date and modified records use the
            /// modified date.
            /// </summary>
            internal const string DownloadSettingsDateCreated = "Date Created";
            internal const string DownloadSettingsDateCreatedDescription = "Used when exporting new records.";
            internal const string DownloadSettingsDateModified = "Date Modified";
            internal const string DownloadSettingsDateModifiedDescription = "Used when exporting modified records.";
            internal const string DownloadSettingsExportType = "Export Modified, New or All Records";
            internal const string DownloadSettingsExportTypeDescription =
                "If modified, new or all records should be exported.";
            internal const string UploadBaseInputFile = "Input File";
            internal const string UploadBaseInputFileDescription = "The file containing the records to import into WooCommerce.";
            internal const string UploadBaseSuccessFile = "Success File";
            internal const string UploadBaseSuccessFileDescription = "The file to save successfully imported records to.";
            internal const string UploadBaseFailFile = "Fail File";
            internal const string UploadBaseFailFileDescription = "The file to save records which failed to import.";
            internal const string UpsertCustomersRole = "Role";
            internal const string UpsertCustomersRoleDescription = "The role to filter by when searching for a matching user. " +
                "Use 'all' to match users of any role. Defaults to 'customer' if left blank.";
        }

        /// <summary>
        /// Task display names. Each one has a matching HelpLink entry, and the text Export
        /// Customers is also used as a setting label under Setting.
        /// </summary>
        internal static class Task
        {
            internal const string ExportCustomers = "Export Customers";
            internal const string ExportOrders = "Export Orders";
            internal const string ExportRefunds = "Export Refunds";
            internal const string ExportProducts = "Export Products";
            internal const string ImportCustomers = "Import Customers";
            internal const string ImportOrders = "Import Orders";
            internal const string ImportProducts = "Import Products";
        }
    }
}
