/*
 * Gathers the fixed values the eBay connector shares: sign-in and API endpoints with credentials
 * for a production and a sandbox environment, a site ID and API version, keys under an "Ebay."
 * prefix, eBay Trading API call names, and display text for tasks, settings, output file names and
 * help pages. Every member is a compile-time constant, so nothing here holds state or needs an
 * order of calls.
 */
namespace Quaberia.Ecommerce.Ebay
{
	public static class Consts
	{
		public const string ConnectorName = "eBay";

		/// <summary>
		/// Production sign-in and API endpoints; the SANDBOX_ group below repeats the same six
		/// members with sandbox hosts.
		/// </summary>
		public const string SIGNIN_URL = "https://signin.ebay.com/ws/eBayISAPI.dll";
		public const string SERVER_URL = "https://api.ebay.com/wsapi";
		public const string DEVELOPER_ID = "YOUR_DEVELOPER_ID";
		public const string APPLICATION_ID = "YOUR_APPLICATION_ID";
		public const string CERTIFICATE_ID = "YOUR_CERTIFICATE_ID";
		public const string RU_NAME = "YOUR_RU_NAME";

		public const string SANDBOX_SIGNIN_URL = "https://signin.sandbox.ebay.com/ws/eBayISAPI.dll";
		public const string SANDBOX_SERVER_URL = "https://api.sandbox.ebay.com/wsapi";
		public const string SANDBOX_DEVELOPER_ID = "YOUR_SANDBOX_DEVELOPER_ID";
		public const string SANDBOX_APPLICATION_ID = "YOUR_SANDBOX_APPLICATION_ID";
		public const string SANDBOX_CERTIFICATE_ID = "YOUR_SANDBOX_CERTIFICATE_ID";
		public const string SANDBOX_RU_NAME = "YOUR_SANDBOX_RU_NAME";

		/// <summary>
		/// A single int shared by both environments, unlike the endpoint and credential pairs
		/// above.
		/// </summary>
		public const int SITE_ID = 3;

		public const string VERSION = "1211";

		/// <summary>
		/// Keys with an "Ebay." prefix, for the user token, session ID, token expiry and chosen
		/// environment.
		/// </summary>
		public const string USER_TOKEN = "Ebay.UserToken";
		public const string SESSION_ID = "Ebay.SessionId";
		public const string EXPIRY_DATE = "Ebay.ExpiryDate";
		public const string ENVIRONMENT = "Ebay.Environment";

		/// <summary>
		/// Call names as eBay's Trading API spells them, so they must match exactly, including the
		/// capital ID in GetSessionID.
		/// </summary>
		public const string FETCH_TOKEN = "FetchToken";
		public const string GET_SESSION_ID = "GetSessionID";
		public const string GET_SELLER_LISTING = "GetSellerList";
		public const string GET_ORDERS = "GetOrders";
		public const string GET_ITEM = "GetItem";
		public const string REVISE_INVENTORY = "ReviseInventoryStatus";
		public const string REVISE_PRODUCT = "ReviseSellingManagerProduct";
		public const string GET_SELLING_MANAGER_INVENTORY = "GetSellingManagerInventory";

		/// <summary>
		/// Holds only a query-string fragment, not a full address.
		/// </summary>
		public const string CALLBACK_URL = "isAuthSuccessful=true";

		/// <summary>
		/// Ends in a space, so text appended to it follows the colon directly.
		/// </summary>
		public const string ERROR_STRING = "eBay Transport Errors: ";

		/// <summary>
		/// Display names for the connector's four tasks; HelpLink below has a page for each of them
		/// plus one for the connection.
		/// </summary>
		internal static class Tasks
		{
			internal const string ExportAllSelling = "Export All Selling";
			internal const string ExportListings = "Exporting Listings";
			internal const string ExportOrders = "Export Orders";
			internal const string UpdateInventory = "Update Inventory";
		}

		internal static class Categories
		{
			internal const string EbaySettings = "Ebay Settings";
		}

		/// <summary>
		/// Each setting name is paired with a matching ...Description constant; the ExportTo and
		/// ExportFrom descriptions show the date pattern year-month-day hours:minutes:seconds.
		/// </summary>
		internal static class Settings
		{
			internal const string ExportDate = "Export Start Date";
			internal const string ExportDateDescription = "The initial date to start exporting orders from. Orders placed before this date won't be exported even if they are modified";

			internal const string ExportTo = "Export To Date";
			internal const string ExportFrom = "Export From Date";

			internal const string ExportToDescription = "The start date to export to e.g. 2011-01-31 00:00:00";

			internal const string ExportFromDescription = "The date to export new/modified data from e.g. 2011-01-01 00:00:00";

			internal const string IncludeItemSpecifics = "Include Item Specifics";
			internal const string IncludeItemSpecificsDescription = "If some of the items that you sell list items with item specifics that you require access to, set this field to true. Also set to true to expose MPN identifier.";

			internal const string IncludeVariations = "Include Variations";
			internal const string IncludeVariationsDescription = "If individual variant (option) quantities and identifiers should be provided for each downloaded listing";

			internal const string LookupItemIds = "Lookup Item IDs";
			internal const string LookupItemIdsDescription = "Set to true if you track inventory based on Item ID, but the input file only contains the SKUs.";

			internal const string OrderID = "Order ID";
			internal const string OrderIDDescription = "The ID of a specific order to download, all other filters will be ignored.";


			internal const string EntriesPerPage = "Entries Per Page";
			internal const string EntriesPerPageDescription = "The number of records to be returned in each call from the eBay API.";

		}

		/// <summary>
		/// The three .xml patterns carry a {0} slot for string.Format, so "ebay_export_{0}.xml"
		/// formatted with "orders" gives "ebay_export_orders.xml"; the other three are bare words.
		/// </summary>
		public static class Default
		{
			public const string OutputFileFormat = "ebay_export_{0}.xml";
			public const string SuccessFileFormat = "ebay_import_{0}_success.xml";
			public const string FailFileFormat = "ebay_import_{0}_fail.xml";
			public const string InventoryFileFormat = "inventory";
			public const string ListingsFileType = "listings";
			public const string OrdersFileType = "orders";
		}

		/// <summary>
		/// Relative help page paths, all under an ebay/ folder.
		/// </summary>
		internal static class HelpLink
		{
			internal const string Connection = "ebay/connection.html";
			internal const string ExportAllSelling = "ebay/export-all-selling.html";
			internal const string ExportListings = "ebay/export-listings.html";
			internal const string ExportOrders = "ebay/export-orders.html";
			internal const string UpdateInventory = "ebay/import-inventory-updates.html";
		}
	}

	/// <summary>
	/// Two environments, matching the unprefixed and SANDBOX_ groups of endpoint and credential
	/// constants in Consts.
	/// </summary>
	public enum EnvironmentType
	{
		Production,
		Sandbox,
	}
}
