/*
 * Holds the Shopify connector's fixed strings and numbers: the API version, header names, date
 * formats, page size, file-name patterns, help-page paths, task names, setting labels with
 * descriptions, and error messages. In the shown code, ConnectorName appears in the client's
 * fallback error message and Api.Version in its base URL. The client writes the rate-limit header
 * name, the date format and the parse-failure message as literals rather than reading them from
 * here. Changing those constants therefore leaves that client behavior unchanged.
 */
using Quaberia.Ecommerce.Shopify.Model;

namespace Quaberia.Ecommerce.Shopify
{
    public static class Consts
    {
        /// <summary>
        /// Inserted into the client's fallback error text, which reads "The Shopify API responded
        /// with status code …".
        /// </summary>
        internal const string ConnectorName = "Shopify";
        /// <summary>
        /// Separate from Api.Version below; this value is not used to build request URLs.
        /// </summary>
        internal const string Version = "Legacy";

        internal static class Api
        {
            /// <summary>
            /// Appended to the base URL in the ShopifyRestApiClient constructor, so every resource
            /// path resolves under this API version.
            /// </summary>
            internal const string Version = "2023-10";
            internal const string ApiKey = "YOUR_API_KEY";
            internal const string ApiSecret = "YOUR_API_SECRET";
            internal const int ResultsPerPage = 100;
            internal const string ShopNameVariable = "SHOPIFY.ShopName";
            internal const string AccessTokenVariable = "SHOPIFY.AccessToken";

            /// <summary>
            /// Name of the HTTP header that carries the shop access token.
            /// </summary>
            internal const string AccessTokenHeader = "X-Shopify-Access-Token";
            /// <summary>
            /// Same text as the header name ParseCallLimits matches case-sensitively; its value has
            /// the form "used/max", such as "32/40".
            /// </summary>
            internal const string RateLimitHeader = "X-Shopify-Shop-Api-Call-Limit";

            /// <summary>
            /// In a .NET custom format, 'T' and 'Z' are copied literally. The value is not
            /// converted to UTC, so it must already be in UTC for the trailing Z to be true.
            /// </summary>
            internal const string DateTimeFormat = "yyyy-MM-ddTHH:mm:ssZ";
            /// <summary>
            /// Same pattern as the literal GetPayouts uses for its date filters, so 14:30 on any
            /// day is sent as the day alone.
            /// </summary>
            internal const string DateFormat = "yyyy-MM-dd";
        }

        /// <summary>
        /// The class is public but its members are internal, so these patterns can be used only
        /// inside this assembly.
        /// </summary>
        public static class Default
        {
            /// <summary>
            /// The {0} is filled by string.Format, so string.Format(OutputFileFormat, "orders")
            /// gives "shopify_export_orders.xml"; the success and fail patterns work the same way.
            /// </summary>
            internal const string OutputFileFormat = "shopify_export_{0}.xml";
            internal const string SuccessFileFormat = "shopify_import_{0}_success.xml";
            internal const string FailFileFormat = "shopify_import_{0}_fail.xml";
        }

        /// <summary>
        /// Relative help-page paths with no host; whatever uses them supplies the base location.
        /// </summary>
        internal static class HelpLink
        {
            internal const string Connection = "shopify/connection.html";
            internal const string ExportAbandonedCheckouts = "shopify/export-abandoned-checkouts.html";
            internal const string ExportCustomers = "shopify/export-customers.html";
            internal const string ExportOrders = "shopify/export-orders.html";
            internal const string ExportPayouts = "shopify/export-payouts.html";
            internal const string ExportProducts = "shopify/export-products.html";
            internal const string ImportCustomers = "shopify/import-customers.html";
            internal const string ImportFiles = "shopify/import-files.html";
            internal const string ImportInventory = "shopify/import-inventory-updates.html";
            internal const string ImportOrderFulfillment = "shopify/import-order-fulfillments.html";
            internal const string ImportOrderPayments = "shopify/import-order-payments.html";
            internal const string ImportOrderUpdates = "shopify/import-order-updates.html";
            internal const string ImportPrices = "shopify/import-price-updates.html";
        }

        /// <summary>
        /// The class is internal, so these public constants are still visible only within this
        /// assembly.
        /// </summary>
        internal static class Task
        {
            public const string ExportAbandonedCheckouts = "Export Abandoned Checkouts";
            public const string ExportCustomers = "Export Customers";
            public const string ExportOrders = "Export Orders";
            public const string ExportPayouts = "Export Payouts";
            public const string ExportProducts = "Export Products";
            public const string ImportCustomers = "Import Customers";
            public const string ImportFiles = "Import Files";
            public const string ImportInventory = "Import Inventory";
            public const string ImportOrderFulfillment = "Import Order Fulfillment";
            public const string ImportOrderPayment = "Import Order Payment";
            public const string ImportOrderUpdates = "Import Order Updates";
            public const string ImportPrices = "Import Prices";
            public const string ImportProducts = "Import Products";
        }

        /// <summary>
        /// Settings come in pairs of a label and a "Description" text. Some labels repeat across
        /// different constants, such as "From ID", "Status", "Export Transactions" and "Export
        /// Inventory Items". A label alone therefore does not identify one setting.
        /// </summary>
        internal static class Setting
        {
            internal const string ShopifyBaseConnection = "Shopify Legacy Connection";
            internal const string ShopifyBaseConnectionDescription = "Select a Shopify Legacy connection";

            internal const string DownloadTasksDownloadAll = "Download All";
            internal const string DownloadTasksDownloadAllDescription = "Set to true to export all records, or false to export only new or updated records since this task was last ran";
            internal const string DownloadTasksDownloadFrom = "Download From";
            internal const string DownloadTasksDownloadFromDescription = "If Export All is set to false, any records updated since this date will be exported from Shopify.";

            internal const string DownloadAbandonedCheckoutsFromId = "From ID";
            internal const string DownloadAbandonedCheckoutsFromIdDescription = "Only export abandoned checkouts with an ID number greater than this";
            internal const string DownloadAbandonedCheckoutsStatus = "Status";
            internal const string DownloadAbandonedCheckoutsStatusDescription = "The status of the abandoned checkouts to export";
            internal const string DownloadCustomersFromId = "From ID";
            internal const string DownloadCustomersFromIdDescription = "Only export customers with an ID number greater than this";
            internal const string DownloadOrdersFinancialStatus = "Financial Status";
            internal const string DownloadOrdersFinancialStatusDescription = "The financial status of the orders to export";
            internal const string DownloadOrdersFulfillmentStatus = "Fulfillment Status";
            internal const string DownloadOrdersFulfillmentStatusDescription = "The fulfillment status of the orders to export";
            internal const string DownloadOrdersStatus = "Status";
            internal const string DownloadOrdersStatusDescription = "The status of the orders to export";
            internal const string DownloadProductsStatus = "Status";
            internal const string DownloadProductsStatusDescription = "The publish status of the products to export";

            internal const string ExportCustomerMetaFields = "Export Customer Meta Fields";
            internal const string ExportCustomerMetaFieldsDescription = "Optionally export the data within custom meta fields on Shopify customers.";
            internal const string ExportFulfillmentOrders = "Export Fulfillment Order";
            internal const string ExportFulfillmentOrdersDescription = "Optionally export fulfillment order information for each order from Shopify.";
            internal const string ExportInventoryItems = "Export Inventory Items";
            internal const string ExportInventoryItemsDescription = "Optionally include inventory item information for each variant exported from Shopify.";
            internal const string ExportInventoryLevels = "Export Inventory Levels";
            internal const string ExportInventoryLevelsDescription = "Optionally include inventory level information for each variant exported from Shopify.";
            internal const string ExportOrderMetaFields = "Export Order Meta Fields";
            internal const string ExportOrderMetaFieldsDescription = "Optionally export the data within custom meta fields on Shopify orders.";
            internal const string ExportPayoutTransactions = "Export Transactions";
            internal const string ExportPayoutTransactionsDescription = "Optionally export the Shopify Payments transactions associated with each payout.";
            internal const string ExportProductMetaFields = "Export Product Meta Fields";
            internal const string ExportProductMetaFieldsDescription = "Optionally export the data within custom meta fields on Shopify products.";
            internal const string ExportRisks = "Export Risks";
            internal const string ExportRisksDescription = "Optionally export risk information for each order from Shopify.";
            internal const string ExportSettings = "Export Settings";
            internal const string ExportSettingsDescription = "Used to determine whether new, modified or all records will be exported.";
            internal const string ExportShopifyPaymentsTransactions = "Export Shopify Payments Transactions";
            internal const string ExportShopifyPaymentsTransactionsDescription = "Optionally export the charge transaction associated with each order placed via the Shopify Payments gateway from your Shopify Payments account.";
            internal const string ExportTransactions = "Export Transactions";
            internal const string ExportTransactionsDescription = "Optionally export transactions associated with each order from Shopify.";
            internal const string ExportVariantInventoryItems = "Export Inventory Items";
            internal const string ExportVariantInventoryItemsDescription = "Optionally include inventory item information for each variant exported from Shopify.";
            internal const string ExportVariantMetaFields = "Export Variant Meta Fields";
            internal const string ExportVariantMetaFieldsDescription = "Optionally export the data within custom meta fields on Shopify variants.";
            internal const string PageSize = "Page Size";
            internal const string PageSizeDescription = "The number of records to export per page.";
            internal const string PayoutStatus = "Payout Status";
            internal const string PayoutStatusDescription = "Select a payout status to filter the export on, or select 'Any' to export payouts of any status.";
            internal const string RecordIds = "Record IDs";
            internal const string RecordIdsDescription = "To export specific records from Shopify, enter an ID or comma separated list of IDs. This will override all other export settings.";
            internal const string ExportProducts = "Export Products";
            internal const string ExportProductsDescription = "Optionally export the product information related to each line item.";
            internal const string ExportVariants = "Export Variants";
            internal const string ExportVariantsDescription = "Optionally export the variant information related to each line item.";
            internal const string StartDate = "Start Date";
            internal const string StartDateDescription = "Start date to export orders. Only orders created beyond this date will be exported.";

            /// <summary>
            /// Label and description for the option that keeps truth records matching SKUs to
            /// Shopify inventory item ids.
            /// </summary>
            internal const string UploadInventoryUpdateTruth = "Lookup Inventory Id's";
            internal const string UploadInventoryUpdateTruthDescription = "Optionally update truth records to represent a match between SKU and inventory item ID's in Shopify.";
            /// <summary>
            /// Its description states that the value is advanced each time the task runs.
            /// </summary>
            internal const string UploadInventoryUpdateTruthFrom = "Lookup Inventory Id's From";
            internal const string UploadInventoryUpdateTruthFromDescription = "The truth table will be updated with any products created or modified since this time. This setting will automatically update each time the task runs.";
        }

        internal static class Logging
        {
            /// <summary>
            /// Messages with placeholders are meant for string.Format. LocationNotFound takes the
            /// location in {0}. MissingQtyOnFulfillmentItem takes the item in {0} and the order in
            /// {1}.
            /// </summary>
            internal static class Errors
            {
                internal const string ConnectionInvalid = "Some of the required information has not been provided in the Shopify connection.";
                /// <summary>
                /// Same text as the literal used by GetDataFromResponse in the REST client.
                /// </summary>
                internal const string FailedToParseResponse = "Failed to parse the response from the Shopify API";
                internal const string MissingOrderIdOrName = "You must provide either an order-id or order-name in your XML.";
                internal const string MissingLocationOnFulfillment = "You must provide either a location-id or location-name in your fulfillment XML.";
                internal const string LocationNotFound = "The location {0} provided on fulfillment was not found in Shopify.";
                internal const string MissingIdOrSkuOnFulfillmentItem = "You must provide either an id, fulfillment-line-item-id or sku for each line-item in your fulfillment XML.";
                internal const string MissingQtyOnFulfillmentItem = "There was no quantity provided for item {0} on order {1}.";
            }
        }
    }
}
