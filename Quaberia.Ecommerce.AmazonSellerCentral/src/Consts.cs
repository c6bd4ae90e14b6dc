/*
 * Holds the string constants the connector shares: its system name, regional Seller Central
 * addresses, output file-name patterns and data-type keys, help page paths, and the display names
 * and descriptions of settings and tasks. Every value is a compile-time constant and internal, so
 * it is baked into callers within the same assembly, and changing one means rebuilding them. The
 * nested static classes only group the names and hold no state.
 */
using System;

namespace Quaberia.Ecommerce.AmazonSellerCentral
{
    internal static class Consts
    {
        /// <summary>
        /// Display name of the connected system, kept separate from the help and file prefixes
        /// below.
        /// </summary>
        internal const string SystemName = "Amazon Seller Central";
        
        /// <summary>
        /// The Api group holds only the three OAuth base addresses.
        /// </summary>
        internal static class Api
        {
            /// <summary>
            /// There is one Seller Central base address per regional constant, with no trailing
            /// slash or path.
            /// </summary>
            internal const string EuOAuthUrl = "https://sellercentral-europe.amazon.com";
            internal const string NaOAuthUrl = "https://sellercentral.amazon.com";
            internal const string FeOAuthUrl = "https://sellercentral.amazon.com.au";
        }
        
        internal static class Default
        {
            /// <summary>
            /// Each file pattern has a single {0} composite-format placeholder, so formatting the
            /// export pattern with "orders" gives "amazon_seller_central_export_orders.xml"; the
            /// two import patterns differ only in their _success and _fail suffixes.
            /// </summary>
            internal const string OutputFileFormat = "amazon_seller_central_export_{0}.xml";
            internal const string SuccessFileFormat = "amazon_seller_central_import_{0}_success.xml";
            internal const string FailFileFormat = "amazon_seller_central_import_{0}_fail.xml";
            
            /// <summary>
            /// Data-type keys are lowercase with underscores, which suits them to filling the {0}
            /// slot in the file patterns above.
            /// </summary>
            internal const string CatalogueItemsDataType = "catalogue_items";
            internal const string CommissionsDataType = "commissions";
            internal const string FinancialEventsDataType = "financial_events";
            internal const string OrdersDataType = "orders";
            internal const string RefundsDataType = "refunds";
            internal const string ReportDataType = "report";
        }
        
        internal static class HelpLink
        {
            /// <summary>
            /// Help paths are relative, and each one repeats the BaseUrl text as a literal instead
            /// of building on BaseUrl, so changing BaseUrl leaves the others untouched.
            /// </summary>
            internal const string BaseUrl = "amazon-seller-central/";
            internal const string Connection = "amazon-seller-central/connection.html";
            internal const string ExportCatalogueItems = "amazon-seller-central/export-catalogue-items.html";
            internal const string ExportCommissions = "amazon-seller-central/export-commissions.html";
            internal const string ExportFinancialEvents = "amazon-seller-central/export-financial-events.html";
            internal const string ExportOrders = "amazon-seller-central/export-orders.html";
            internal const string ExportRefunds = "amazon-seller-central/export-refunds.html";
            internal const string ExportReport = "amazon-seller-central/export-report.html";
            internal const string ImportFeed = "amazon-seller-central/import-feed.html";
        }
        
        /// <summary>
        /// Each setting name is paired with a Description constant of the same prefix that holds
        /// its user-facing explanation.
        /// </summary>
        internal static class Setting
        {
            internal const string Connection = "Amazon Seller Central Connection";
            internal const string ConnectionDescription = "The connection details for Amazon Seller Central";
            
            internal const string ExportAttributes = "Export Attributes";
            internal const string ExportAttributesDescription = "Export structured item attribute data keyed by attribute name. This info is only available to brand owners.";
            internal const string ExportDetailed = "Export Detailed";
            internal const string ExportDetailedDescription = "Set to true to export more detailed information from Amazon.";
            internal const string ExportFinancialEvents = "Export Financial Events";
            internal const string ExportFinancialEventsDescription = "Set to true to export the financial events associated with each order, for example commission and refunds.";
            internal const string ExportFrom = "Export From";
            internal const string ExportFromDescription = "The rolling date to export data from.";
            internal const string ExportToBuffer = "Export To Buffer";
            /// <summary>
            /// The 600-second maximum exists only in this text; nothing here enforces it.
            /// </summary>
            internal const string ExportToBufferDescription = "The number of additional seconds to subtract from the end date. Adjust this setting to prevent errors concerning an invalid end date, to compensate for the clock on this machine being too fast. The maximum value is 600 seconds (10 mins).";
            internal const string ExportSettings = "Export Settings";
            internal const string ExportSettingsDescription = "Used to determine whether new or modified records will be exported.";
            internal const string ExportVariations = "Export Variations";
            internal const string ExportVariationsDescription = "Export variation relationships for catalogue items.";
            internal const string ExportVendorDetails = "Export Vendor Details";
            internal const string ExportVendorDetailsDescription = "Export the vendor details associated with catalogue items. This info is only available to vendors.";
            
            internal const string FeedOptions = "Feed Options";
            internal const string FeedOptionsDescription = "Specify any feed option names/values for your selected feed type here.";
            internal const string FeedType = "Feed Type";
            internal const string FeedTypeDescription = "The type of feed to submit to Amazon.";
            internal const string FulfillmentChannel = "Fulfillment Channel";
            internal const string FulfillmentChannelDescription = "Choose the fulfillment channel to download orders from.";
            
            /// <summary>
            /// This description ends in a space and is incomplete by itself; whatever is
            /// concatenated after it follows that space directly.
            /// </summary>
            internal const string MarketplaceDescription = "Enable the import/export of data from Amazon ";
            internal const string Marketplaces = "Marketplaces";
            internal const string MarketplacesDescription = "The marketplaces you wish to export from.";
            
            internal const string OrderIds = "Order IDs";
            internal const string OrderIdsDescription = "Optionally provide a specific order ID or list of order IDs to export.";
            internal const string OrderStatus = "Order Status";
            internal const string OrderStatusDescription = "Choose the stage at which you want to download orders.";
            
            internal const string ReportEndDate = "End Date";
            internal const string ReportEndDateDescription = "Optionally specify an end date to use when selecting the data for the report.";
            internal const string ReportOptions = "Report Options";
            internal const string ReportOptionsDescription = "Specify any report option names/values for your selected report type here.";
            internal const string ReportStartDate = "Start Date";
            internal const string ReportStartDateDescription = "Optionally specify a start date to use when selecting the data for the report.";
            internal const string ReportType = "Report Type";
            internal const string ReportTypeDescription = "Choose the type of report to run.";

            /// <summary>
            /// StartDate holds the same text as ReportStartDate, so the displayed name alone cannot
            /// tell the export start date from the report one.
            /// </summary>
            internal const string StartDate = "Start Date";
            internal const string StartDateDescription = "The initial start date for the export. No orders created before this will be exported, even if they are modified.";
        }
        
        /// <summary>
        /// Task names reuse some setting texts: ExportFinancialEvents holds "Export Financial
        /// Events" in both Task and Setting, so a look-up keyed only by text would see two
        /// identical values.
        /// </summary>
        internal static class Task
        {
            /// <summary>
            /// Each task has a HelpLink path with the same member name, such as ExportOrders and
            /// ImportFeed.
            /// </summary>
            internal const string ExportCatalogueItems = "Export Catalogue Items";
            internal const string ExportCommissions = "Export Commissions";
            internal const string ExportFinancialEvents = "Export Financial Events";
            internal const string ExportOrders = "Export Orders";
            internal const string ExportRefunds = "Export Refunds";
            internal const string ExportReport = "Export Report";
            internal const string ImportFeed = "Import Feed";
        }
    }
}
