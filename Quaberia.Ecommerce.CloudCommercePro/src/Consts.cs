/*
 * Central string constants for the connector: service endpoint configuration names, settings-grid
 * categories, display names and descriptions for task settings, file name patterns, help page
 * paths, log message templates and task names. Every value is a compile-time constant, so it can
 * be used as an attribute argument to Category, DisplayName, Description, Task or HelpLink, as
 * ExportOrders does. Many values are composite format strings, and their numbered placeholders fix
 * how many arguments a string.Format call must pass. Changing the placeholder count in a template
 * changes what every caller has to supply.
 */
using System;


namespace Quaberia.Ecommerce.CloudCommercePro
{
    /// <summary>
    /// The class is public but every member is internal, so code outside this assembly can see the
    /// type but none of its values.
    /// </summary>
    public class Consts
    {
        /// <summary>
        /// The connector name as one constant. The nested classes repeat the same wording in their
        /// own literals instead of building on this value, so changing it here does not change
        /// them.
        /// </summary>
        internal const string Connector = "Cloud Commerce Pro";

        /// <summary>
        /// These are endpoint configuration names handed to the service client constructors.
        /// ExportOrders passes OrderServiceEndpointConfigurationName, along with the environment
        /// and the debug flag, to its order client. The casing differs between the values (ICCPApi,
        /// ICcpApi, ICCPAPI), so keep each spelling exactly as it stands instead of normalising
        /// them.
        /// </summary>
        internal static class Api
        {
            internal const string CustomerServiceEndpointConfigurationName = "BasicHttpsBinding_ICCPApiCustomerService";
            internal const string OrderServiceEndpointConfigurationName = "BasicHttpsBinding_ICCPApiOrderService";
            internal const string ReturnServiceEndpointConfigurationName = "BasicHttpsBinding_ICcpApiOrderReturnsService";
            internal const string TransactionServiceEndpointConfigurationName = "BasicHttpsBinding_ICcpApiTransactionService";
            internal const string ProductServiceEndpointConfigurationName = "BasicHttpsBinding_ICCPAPIProductsService";
            internal const string ProductRangeServiceEndpointConfigurationName = "BasicHttpsBinding_CCPProductRanges";
        }

        /// <summary>
        /// Category names for the Category attribute; properties that share a string are grouped
        /// together in the settings grid. ExportOrders puts each of its own settings under
        /// CloudCommerceProSettings.
        /// </summary>
        internal static class Categories
        {
            internal const string CloudCommerceProFileSettings = "Cloud Commerce Pro File Settings";
            internal const string CloudCommerceProSettings = "Cloud Commerce Pro Settings";
        }

        /// <summary>
        /// Each connection field has a display name paired with a Description constant; the
        /// description text is what the user sees as help for that field.
        /// </summary>
        internal static class Connection
        {
            internal const string BrandID = "Brand ID";
            internal const string BrandIDDescription = "The Brand ID supplied by your account manager at Cloud Commerce Pro. ";
            internal const string Environment = "Environment";
            internal const string EnvironmentDescription = "Connect to either the live or sandbox instance of the Cloud Commerce Pro API";
            internal const string SecurityHash = "Security Hash";
            internal const string SecurityHashDescription = "The security hash supplied by your account manager at Cloud Commerce Pro. " +
                "If you do not have this information please contact your Cloud Commerce Pro account manager.";
        }

        /// <summary>
        /// Each Base name has one {0} slot for a type token from Types. The import success and fail
        /// names place their suffix after the type, so the three import names for one type differ
        /// only in the text before .xml. StockLevelsFile has no slot and is a fixed name.
        /// </summary>
        internal static class Files
        {
            internal const string BaseExportFile = "cloud_commerce_pro_export_{0}.xml";
            internal const string BaseImportFailFile = "cloud_commerce_pro_import_{0}_fail.xml";
            internal const string BaseImportFile = "cloud_commerce_pro_import_{0}.xml";
            internal const string BaseImportSuccessFile = "cloud_commerce_pro_import_{0}_success.xml";
            internal const string StockLevelsFile = "cloud_commerce_pro_stock_levels.xml";

            /// <summary>
            /// Type tokens are lower case with underscores so that they fit the {0} slots of the
            /// file names above. ExportOrders passes the literal "orders" to its base constructor,
            /// which is the same text as Orders.
            /// </summary>
            internal static class Types
            {
                internal const string CustomerUpdates = "customer_updates";
                internal const string Orders = "orders";
                internal const string Products = "products";
                internal const string Returns = "returns";
                internal const string SalesAllocations = "sales_allocations";
                internal const string SalesCreditNotes = "sales_credit_notes";
                internal const string SalesInvoices = "sales_invoices";
                internal const string SalesPayments = "sales_payments";
                internal const string SalesReceipts = "sales_receipts";
                internal const string StockLevels = "stock_levels";
                internal const string Transactions = "transactions";
                internal const string TransactionUpdates = "transaction_updates";
            }
        }

        /// <summary>
        /// Paths relative to the help site, given to the HelpLink attribute on task classes;
        /// ExportOrders uses ExportOrders from here.
        /// </summary>
        internal static class HelpLink
        {
            internal const string Connection = "cloud-commerce-pro/connection.html";
            internal const string ExportOrders = "cloud-commerce-pro/export-orders.html";
            internal const string ExportProducts = "cloud-commerce-pro/export-products.html";
            internal const string ExportReturns = "cloud-commerce-pro/export-returns.html";
            internal const string ExportSalesAllocations = "cloud-commerce-pro/export-sales-allocations.html";
            internal const string ExportSalesCreditNotes = "cloud-commerce-pro/export-sales-credits.html";
            internal const string ExportSalesInvoices = "cloud-commerce-pro/export-sales-invoices.html";
            internal const string ExportSalesPayments = "cloud-commerce-pro/export-sales-payments.html";
            internal const string ExportSalesReceipts = "cloud-commerce-pro/export-sales-receipts.html";
            internal const string ExportStockLevels = "cloud-commerce-pro/export-stock-levels.html";
            internal const string ExportTransactions = "cloud-commerce-pro/export-transactions.html";
            internal const string ImportCustomerSageAccountIdUpdates = "cloud-commerce-pro/import-customer-account-references.html";
            internal const string ImportProducts = "cloud-commerce-pro/import-products.html";
            internal const string ImportTransactionSageReferenceUpdates = "cloud-commerce-pro/import-transaction-references.html";
        }

        /// <summary>
        /// Message templates grouped by the log level they are meant for.
        /// </summary>
        internal static class Logging
        {
            internal static class Debug
            {
                /// <summary>
                /// Takes three arguments in order: a count, a record type word and a destination.
                /// For example, 12, "orders" and a path give "Exported 12 orders from ... to
                /// &lt;path&gt;."
                /// </summary>
                internal const string ExportMessage = "Exported {0} {1} from Cloud Commerce Pro to {2}.";
                internal const string ImportMessage = "Successfully imported {0} to Cloud Commerce Pro.";
                /// <summary>
                /// The figure 500 is fixed text, not a placeholder; only the page number is filled
                /// in, so the text will not follow any change to a page size.
                /// </summary>
                internal const string StockLevelExportPageNoMessage = "Returning page number {0}... (500 records per page).";
                internal const string StockLevelExportProductFound = "Matching product found in Cloud Commerce Pro for Sku: {0}";
            }

            internal static class Error
            {
                /// <summary>
                /// Takes three slots. ExportOrders fills them with the first fault's ErrorCode,
                /// ErrorCodeType and Detail when a single returned order carries faults.
                /// </summary>
                internal const string APIFault = "API Fault: ({0}) {1} - {2}.";
                /// <summary>
                /// The limit 500 is written into the text, not supplied as an argument.
                /// </summary>
                internal const string ExceededMaxSkuCount = "The maximum amount of sku codes you can enter is 500, please reduce your request to this amount.";
                /// <summary>
                /// ExportOrders logs this as a warning, even though it sits in the Error group,
                /// when an order's received date cannot be parsed.
                /// </summary>
                internal const string InvalidDateValue = "Failed to update the Export Date as the date string returned by the Cloud Commerce Pro API was invalid.";
                internal const string NoTransactionTypes = "Please specify at least one transaction type in the task settings.";
                /// <summary>
                /// In RecordApiFault and RecordError, {0} is the record id and {1} the message.
                /// ExportOrders passes the order ID together with the fault message or with
                /// Error.ToString().
                /// </summary>
                internal const string RecordApiFault = "Api Fault (Record {0}): {1}";
                internal const string RecordError = "Error (Record {0}): {1}";
                /// <summary>
                /// A generic two-part join. ExportOrders passes the error level and the error
                /// message, so level 12 with message "Bad request" gives "12 - Bad request".
                /// </summary>
                internal const string StringFormatError = "{0} - {1}";

                /// <summary>
                /// MissingDetail takes one field name in {0}. MissingDetails names both fields
                /// itself and has no slot.
                /// </summary>
                internal static class Connection
                {
                    internal const string MissingDetail = "Please enter your {0}. If you do not have this information please contact your Cloud Commerce Pro account manager.";
                    internal const string MissingDetails = "Please enter your Brand ID and Security Hash. If you do not have this information please contact your Cloud Commerce Pro account manager.";
                }

                /// <summary>
                /// Most validation messages take a record identifier in {0}. MissingSkuCode and
                /// MissingStockList take no arguments.
                /// </summary>
                internal static class Validation
                {
                    internal const string MissingCustomerId = "Failed to update customer {0}: Missing CustomerID.";
                    internal const string MissingCustomerIdSageAccountId = "Failed to update customer {0}: Missing CustomerID and SageAccountID";
                    internal const string MissingSageAccountId = "Failed to update customer {0}: Missing SageAccountID.";
                    internal const string MissingSkuCode = "You must provide a Sku code in your XML in order to successfully export stock from Cloud Commerce Pro.";
                    internal const string MissingStockList = "Failed to export stock levels: Please specify at least one valid SKU in your XML.";
                    /// <summary>
                    /// One slot for the transaction; the text itself tells the user which fields
                    /// each transaction needs.
                    /// </summary>
                    internal const string MissingTransactions = "Failed to update transaction {0}: There are no valid financials in this transaction. For each transaction you want to update you must provide the ID and AccountPrimaryReference or AccoutingSecondaryReference.";
                    internal const string PreventReprocessing = "Failed to import record {0}: This record has already been processed.";
                    /// <summary>
                    /// {0} is the record; the message states that the ID filter needs an integer
                    /// value.
                    /// </summary>
                    internal const string ProductIdFilterInvalidInteger = "Failed to export product record {0}: The value you have provided is not a valid integer, the ID filter requires a type of integer.";
                    internal const string StockLevelProductNotFound = "Failed to export stock {0}: Skipping record as there was not a matching product found in Cloud Cloud Commerce Pro.";
                }
            }

            /// <summary>
            /// One slot for the record. This warning pairs with PreventReprocessing in Validation,
            /// which reports a record that has already been processed.
            /// </summary>
            internal static class Warning
            {
                internal const string MissingExternalId = "Failed to prevent reprocessing for record {0}: Missing ExternalId.";
            }
        }

        /// <summary>
        /// Each setting has a display name paired with a Description constant for the DisplayName
        /// and Description attributes. ExportOrders uses CustomerType, ExportOrderDetail, OrderId,
        /// OrderStatus and Take.
        /// </summary>
        internal static class Settings
        {
            internal const string Archive = "Archive";
            internal const string ArchiveDescription = "Optionally log archive results every month.";
            internal const string AutoCreateProductRanges = "Auto Create Product Ranges";
            internal const string AutoCreateProductRangesDescription = "Automatically create product ranges for new products.";
            internal const string CustomerType = "Customer Type";
            internal const string CustomerTypeDescription = "Select the customer type you would like to export. Only orders with a matching customer type will be exported.";
            internal const string ExportDate = "Export Date";
            internal const string ExportDateDescription = "The date you want to export records from.";
            internal const string ExportEndDate = "End Date";
            internal const string ExportEndDateDescription = "The date you want to export records up to. Optional, to be used when retrieving a subset of historical data.";
            internal const string ExportIncrement = "Export Increment Factor";
            /// <summary>
            /// The description gives the unit as minutes and says the increment is only used when
            /// not exporting all. In ExportOrders, ExportAll leaves the query dates unset and stops
            /// after the first range, which matches that wording.
            /// </summary>
            internal const string ExportIncrementDescription = "The increment (in minutes) to run exports based on. Optional, try using if you frequently experience errors in Cloud Commerce Pro relating " +
                "to amounts of data being exported. Only used if not exporting all records.";
            internal const string ExportOrderDetail = "Export Order Detail";
            internal const string ExportOrderDetailDescription = "Set to true to export more detailed information for each order record.";
            internal const string ExportAll = "Export All";
            internal const string ExportAllDescription = "Enable this setting to export all records from Cloud Commerce Pro.";
            internal const string ExportProductRanges = "Export Product Ranges";
            internal const string ExportProductRangesDescription = "Enable this setting to export the related product range.";
            /// <summary>
            /// The display name is just "Number", so the description carries its meaning: how many
            /// days or archives to retain.
            /// </summary>
            internal const string HouseKeepingNumber = "Number";
            internal const string HouseKeepingNumberDescription = "The total number of days or archives you want to retain.";
            internal const string HouseKeepingSettings = "House Keeping Settings";
            internal const string HouseKeepingSettingsDescription = "If Archive is enabled then optionally tidy the requests folder with these settings.";
            internal const string HouseKeepingType = "House Keeping Type";
            internal const string HouseKeepingTypeDescription = "Optionally enable house keeping on your log requests folder.";
            internal const string IncludeProcessedTransactions = "Include Processed Transactions";
            internal const string IncludeProcessedTransactionsDescription = "Enable this setting to include processed transactions in the output.";
            internal const string LogDirectory = "Log Directory";
            internal const string LogDirectoryDescription = "Log archives to this directory.";
            internal const string LogRequests = "Log Requests";
            internal const string LogRequestsDescription = "Optionally log requests and responses to and from Cloud Commerce Pro.";
            internal const string LogRequestsSendEmailOnFailure = "Send Email On Failure";
            internal const string LogRequestsSendEmailOnFailureDescription = "Optionally send an email when an exception occurs on request";
            internal const string LogRequestsSendEmailOnFailureConnection = "SMTP Connection";
            internal const string LogRequestsSendEmailOnFailureConnectionDescription = "The SMTP connection for the failure email.";
            internal const string LogRequestsSendEmailOnFailureRecipients = "Recipient(s)";
            /// <summary>
            /// The description tells users to separate several recipients with commas.
            /// </summary>
            internal const string LogRequestsSendEmailOnFailureRecipientsDescription = "The receipient(s) for the failure email (comma separate if you want several recipients).";
            internal const string OrderId = "Order ID";
            /// <summary>
            /// The comma-separated form matches ExportOrders, which splits this value on commas and
            /// trims each part before parsing it as an int.
            /// </summary>
            internal const string OrderIdDescription = "Optionally download a specific order id, or a list of orders by comma separation (e.g 123,456,789).";
            internal const string OrderStatus = "Order Status";
            internal const string OrderStatusDescription = "Select the order status you would like to export.";
            internal const string ProductFilters = "Product Filters";
            internal const string ProductFiltersDescription = "Limit your product export using a set of product filters.";
            internal const string ProductFilterField = "Product Filter Field";
            internal const string ProductFilterFieldDescription = "Optionally filter by either the product id or barcode";
            internal const string ProductFilterValue = "Product Filter Value";
            internal const string ProductFilterValueDescription = "Enter the value of the product you're filtering for.";
            internal const string ProductRangeMask = "Product Range Mask";
            internal const string ProductRangeMaskDescription = "If you are automatically creating product ranges for new products, " +
                "optionally specify a prefix.";
            internal const string StockLevelFile = "Stock Level File";
            internal const string StockLevelFileDescription = "The file containing sku codes you'd like to export stock information for.";
            internal const string Take = "Take";
            /// <summary>
            /// ExportOrders defaults Take to 500 and leaves the query's Take unset when the value
            /// is null.
            /// </summary>
            internal const string TakeDescription = "Limit the amount of records returned from Cloud Commerce Pro.";
            internal const string TransactionTypes = "Transaction Types";
            internal const string TransactionTypesDescription = "Select the transaction types you'd like to include in your output.";
        }

        /// <summary>
        /// Task display names, passed to the Task attribute and assigned to Name in task
        /// constructors, as ExportOrders does. Constant names and display text do not always match
        /// word for word; the two reference-update imports say "Reference" in the text but not in
        /// the constant names, so search by value when matching the UI.
        /// </summary>
        internal static class Tasks
        {
            internal const string ExportOrders = "Export Orders";
            internal const string ExportProducts = "Export Products";
            internal const string ExportReturns = "Export Returns";
            internal const string ExportSalesAllocations = "Export Sales Allocations";
            internal const string ExportSalesCreditNotes = "Export Sales Credit Notes";
            internal const string ExportSalesInvoices = "Export Sales Invoices";
            internal const string ExportSalesPayments = "Export Sales Payments";
            internal const string ExportSalesReceipts = "Export Sales Receipts";
            internal const string ExportStockLevels = "Export Stock Levels";
            internal const string ExportTransactions = "Export Transactions";
            internal const string ImportCustomerSageAccountIdUpdates = "Import Customer Sage Reference Updates";
            internal const string ImportProducts = "Import Products";
            internal const string ImportStockLevels = "Import Stock Levels";
            internal const string ImportTransactionSageReferenceUpdates = "Import Transaction Sage Reference Updates";
        }
    }
}
