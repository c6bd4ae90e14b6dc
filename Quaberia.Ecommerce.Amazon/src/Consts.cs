/*
 * Gathers the connector's fixed values in one static class: labels and descriptions for settings
 * and actions, relative help paths, format strings, endpoint roots, marketplace identifiers,
 * operation names and credential values. AuthTokenRequiredFrom is the only value created at run
 * time. Every other member is a compile-time constant, so any assembly that uses the public ones
 * copies the literal in when it is built and sees a change only after it is rebuilt.
 */
using System;

namespace Quaberia.Ecommerce.Amazon
{
	/// <summary>
	/// It cannot be instantiated; nested static classes group related values under a qualified name
	/// such as Consts.Orders.LIST_ORDERS.
	/// </summary>
	public static class Consts
	{
		public const string ConnectorName = "Amazon Seller Central (MWS)";

		public const string APPLICATION_NAME = "Quaberia";
		public const string APPLICATION_VERSION = "1.0";

		/// <summary>
		/// These two numbers carry no unit in this class, so any meaning comes from the code that
		/// reads them, and a change here alters that code's behaviour without an edit there.
		/// </summary>
		public const int API_DELAY_INCREMENT = 1000;
		public const int API_COUNT = 5;
		public const string API_THROTTLE = "RequestThrottled";

		public static class Default
		{
			/// <summary>
			/// Composite format string with one slot: string.Format(FileFormat, "orders") yields
			/// "amazon_orders.xml"; calling it with no argument throws FormatException.
			/// </summary>
			public const string FileFormat = "amazon_{0}.xml";
		}

		/// <summary>
		/// As public constants, these values are embedded as literals in every compiled assembly
		/// that references them, so replacing them here does not update callers that are already
		/// built.
		/// </summary>
		public const string EU_ACCESS_KEY_ID = "YOUR_EU_ACCESS_KEY_ID";
		public const string EU_SECRET_ACCESS_KEY = "YOUR_EU_SECRET_ACCESS_KEY";

		public const string US_ACCESS_KEY_ID = "YOUR_US_ACCESS_KEY_ID";
		public const string US_SECRET_ACCESS_KEY = "YOUR_US_SECRET_ACCESS_KEY";

		/// <summary>
		/// Endpoint roots hold only the scheme and host, with no trailing slash, so a path that
		/// starts with a slash, such as SELLERS_URL, can be appended directly.
		/// </summary>
		public const string AE_SERVICE_URL = "https://mws.amazonservices.ae";
		public const string CA_SERVICE_URL = "https://mws.amazonservices.ca";
		public const string CN_SERVICE_URL = "https://mws.amazonservices.com.cn";
		public const string EU_SERVICE_URL = "https://mws-eu.amazonservices.com";
		public const string IN_SERVICE_URL = "https://mws.amazonservices.in";
		public const string JP_SERVICE_URL = "https://mws.amazonservices.jp";
		public const string US_SERVICE_URL = "https://mws.amazonservices.com";

		/// <summary>
		/// Kept as exact opaque strings; sixteen identifiers sit beside seven endpoint constants,
		/// and this class pairs none of them, so any pairing is made where they are used.
		/// </summary>
		public const string AE_MARKETPLACE_ID = "A2VIGQ35RCS4UG";
		public const string CA_MARKETPLACE_ID = "A2EUQ1WTGCTBG2";
		public const string CN_MARKETPLACE_ID = "AAHKV2X7AFYLW";
		public const string DE_MARKETPLACE_ID = "A1PA6795UKMFR9";
		public const string EG_MARKETPLACE_ID = "ARBP9OOSHTCHU";
		public const string ES_MARKETPLACE_ID = "A1RKKUPIHCS9HS";
		public const string FR_MARKETPLACE_ID = "A13V1IB3VIYZZH";
		public const string IN_MARKETPLACE_ID = "A21TJRUUN4KGV";
		public const string IT_MARKETPLACE_ID = "APJ6JRA9NG5V4";
		public const string NL_MARKETPLACE_ID = "A1805IZSGTT6HS";
		public const string SA_MARKETPLACE_ID = "A17E79C6D8DWNP";
		public const string SE_MARKETPLACE_ID = "A2NODRKZP88ZB9";
		public const string TR_MARKETPLACE_ID = "A33AVAJ2PDY3EV";
		public const string JP_MARKETPLACE_ID = "A1VC38T7YXB528";
		public const string UK_MARKETPLACE_ID = "A1F83G8C2ARO7P";
		public const string US_MARKETPLACE_ID = "ATVPDKIKX0DER";
		
		/// <summary>
		/// Starts with a slash, so it joins one of the endpoint roots above without adding a
		/// separator.
		/// </summary>
		public const string SELLERS_URL = "/Sellers/2011-07-01";

		/// <summary>
		/// Internal labels are visible only inside this assembly, unlike the public constants.
		/// </summary>
		internal const string AmazonSettings = "Amazon Settings";
		internal const string ExportSettings = "Export Settings";
		internal const string FeedSettings = "Feed Settings";
		
		/// <summary>
		/// The class is public but all of its members are internal, so outside code can name the
		/// class yet read none of its paths; the paths are relative, with no leading slash, and
		/// need a base address joined elsewhere.
		/// </summary>
		public static class HelpLink
		{
			internal const string Connection = "amazon-marketplace/connection.html";
			internal const string ExportCommisssions = "amazon-marketplace/export-commissions.html";
			internal const string ExportFinancialEvents = "amazon-marketplace/export-financial-events.html";
			internal const string ExportOrders = "amazon-marketplace/export-orders.html";
			internal const string ExportProducts = "amazon-marketplace/export-products.html";
			internal const string ExportRefunds = "amazon-marketplace/export-refunds.html";
			internal const string ExportReport = "amazon-marketplace/export-report.html";
			internal const string ImportFeed = "amazon-marketplace/import-feed.html";
			internal const string ImportInventoryFeed = "amazon-marketplace/import-inventory-feed.html";
			internal const string ImportPriceFeed = "amazon-marketplace/import-price-feed.html";
			internal const string SubmitFeed = "amazon-marketplace/submit-feed.html";
		}

		/// <summary>
		/// Two-slot format string: string.Format(NoAssociation, "123", "shipment") yields "Amazon
		/// Order '123' does not have a shipment associated to it."
		/// </summary>
		internal const string NoAssociation = "Amazon Order '{0}' does not have a {1} associated to it.";

		/// <summary>
		/// It is static readonly rather than const because a DateTime cannot be a const. It is
		/// built once when the class is initialised, with Kind Unspecified, and DateTime
		/// comparisons use raw ticks, so comparing it with UTC or local times does no conversion.
		/// </summary>
		public static readonly DateTime AuthTokenRequiredFrom = new DateTime(2015, 4, 1);

		/// <summary>
		/// Each label is followed by its Description constant, and the two are matched only by name
		/// and position.
		/// </summary>
		internal const string AmazonOrderId = "Amazon Order Id";
		internal const string AmazonOrderIdDescription = "Required. Specify a valid Amazon Order Id to retrieve the relating financial events";
		internal const string APICallDelay = "API Call Delay";
		internal const string APICallDelayDescription = "Specify the delay in milliseconds for API calls.";
		internal const string Channels = "Channels";
		internal const string ChannelsDescription = "The channels you wish to export from.";
		internal const string EndDate = "End Date";
		internal const string EndDateDescription = "Optionally specify an end date to use when selecting the data for the report.";
		internal const string ExportDate = "Export Date";
		internal const string ExportDateDescription = "The initial date to export orders from. Orders placed before this won't export even if they are updated.";
		internal const string ExportDetailed = "Export Detailed";
		internal const string ExportDetailedDescription = "Download detailed record information from Amazon MWS.";
		internal const string ExportFrom = "Export From";
		internal const string ExportFromDescription = "The rolling dates to export data from.";
		internal const string ExportTo = "Export To";
		internal const string ExportToDescription = "Optionally export records up to a certain date.";
		internal const string FeedType = "Feed Type";
		internal const string FeedTypeDescription = "The type of feed to submit to Amazon.";
		internal const string FulfillmentChannel = "Fulfillment Channel";
		internal const string FulfillmentChannelDescription = "Choose the fulfillment channel to download orders from. Choose AFN for FBA orders, MFN for non-FBA orders, or All for both.";
		internal const string OrderId = "Order Id";
		internal const string OrderIdDescription = "Optionally provide a specific order id to export singularly.";
		internal const string OrderIds = "Order IDs";
		internal const string OrderIdsDescription = "Optionally provide a specific order ID or list of order IDs to export data for.";
		internal const string OrderStatus = "Order Status";
		internal const string OrderStatusDescription = "Choose the stage at which you want to download orders.";
		internal const string ReportOptions = "Report Options";
		internal const string ReportOptionsDescription = "Specify any report option names/values for your selected report type here.";
		internal const string ReportType = "Report Type";
		internal const string ReportTypeDescription = "Choose the type of report to run.";
		internal const string StartDate = "Start Date";
		internal const string StartDateDescription = "Optionally specify a start date to use when selecting the data for the report.";
		internal const string SubmittedFrom = "Submitted From";
		internal const string SubmittedFromDescription = "The date the feed was submitted from";
		internal const string SubmissionID = "Submission ID";
		internal const string SubmissionIDDescription = "The id of the submission you'd like to retrieve detailed information for.";
		internal const string SubmittedTo = "Submitted To";
		internal const string SubmittedToDescription = "The date the feed was submitted to";

		/// <summary>
		/// Several of these share a member name with HelpLink, such as ExportOrders, but nothing
		/// links the two; ImportOrderFulfillmentFeed and the GetFeedSubmission entries have no help
		/// path of that name.
		/// </summary>
		internal const string ExportCommisssions = "Export Commissions";
		internal const string ExportFinancialEvents = "Export Financial Events";
		internal const string ExportOrders = "Export Orders";
		internal const string ExportProducts = "Export Products";
		internal const string ExportRefunds = "Export Refunds";
		internal const string ExportReport = "Export Report";
		internal const string GetFeedSubmissionList = "Export Feed Submission List";
		internal const string GetFeedSubmissionResult = "Export Feed Submission Result";
		internal const string ImportFeed = "Import Feed";
		internal const string ImportInventoryFeed = "Import Inventory Feed";
		internal const string ImportOrderFulfillmentFeed = "Import Order Fulfillment Feed";
		internal const string ImportPriceFeed = "Import Price Feed";
		internal const string SubmitFeed = "Submit Feed";

		/// <summary>
		/// The names come in pairs: each list operation has a ByNextToken form, used to fetch the
		/// next page of results.
		/// </summary>
		public static class Orders
		{
			public const string LIST_ORDERS = "ListOrders";
			public const string LIST_ORDERS_TOKEN = "ListOrdersByNextToken";
			public const string LIST_ITEMS = "ListOrderItems";
			public const string LIST_ITEMS_TOKEN = "ListOrderItemsByNextToken";
		}
	}
}
