/*
 * Groups the connector's fixed values into nested static classes. Api holds the API version, OAuth
 * client settings, endpoint roots and resource path segments; the other classes hold
 * setting-category labels, default file name patterns and page size, error messages, help page
 * paths, setting names with descriptions, and task display names. Every member is a compile-time
 * const, so a public value is copied into any other assembly that reads it, and changing it means
 * rebuilding that assembly. Internal members are visible only inside this assembly.
 */
namespace Quaberia.ERP.Sage200Online
{
	public static class Consts
	{
		public const string ConnectorName = "Sage 200 Online";
		/// <summary>
		/// Length of an account reference in characters, public so other assemblies can read it.
		/// </summary>
		public const int AccountReferenceLength = 8;

		/// <summary>
		/// Holds what is needed to authenticate and to build request addresses, and every member
		/// except ApiVersion is internal.
		/// </summary>
		public static class Api
		{
			/// <summary>
			/// StandardApiUrl and ExtraApiUrl write the same version text out literally rather than
			/// building it from this constant, so editing this alone leaves those two addresses
			/// unchanged.
			/// </summary>
			public const string ApiVersion = "v1";
			internal const string SubscriptionKey = "YOUR_SUBSCRIPTION_KEY";

			internal const string ClientId = "YOUR_CLIENT_ID";
			/// <summary>
			/// A single space-separated list of scopes, the form the OAuth 2.0 scope parameter
			/// takes.
			/// </summary>
			internal const string Scope = "openid token access_token offline_access email";
			internal const string Audience = "s200ukipd/sage200";

			/// <summary>
			/// AuthorizationEndpoint, TokenEndpoint and RedirectUri repeat this host in full
			/// instead of being built from it, so a host change has to be made in all four
			/// constants.
			/// </summary>
			internal const string BaseAuthUrl = "https://id.sage.com";
			internal const string RedirectUri = "https://id.sage.com/mobile";
			internal const string AuthorizationEndpoint = "https://id.sage.com/authorize";
			internal const string TokenEndpoint = "https://id.sage.com/oauth/token";

			/// <summary>
			/// StandardApiUrl and ExtraApiUrl each extend this root with a product segment followed
			/// by an accounts/version path, and they differ only in that product segment.
			/// </summary>
			internal const string BaseApiUrl = "https://api.columbus.sage.com/uk";
			internal const string StandardApiUrl = "https://api.columbus.sage.com/uk/sage200/accounts/v1";
			internal const string ExtraApiUrl = "https://api.columbus.sage.com/uk/sage200extra/accounts/v1";

			// See https://developer.sage.com/api/accounting/guides/authentication/oauth/
			internal const int RefreshTokenExpiryDays = 90;

			/// <summary>
			/// Lower-case, underscore-separated path segments for individual resources. Several
			/// constant names differ from their segment: PurchaseOrders is pop_orders, SalesOrders
			/// is sop_orders and DespatchLineViews is sop_order_despatch_line_views. To find a
			/// segment seen in a request, search by value, not by name.
			/// </summary>
			internal static class Resource
			{
				internal const string Banks = "banks";
				internal const string BankPayment = "bank_payment";
				internal const string BankPostedTransactions = "bank_posted_transactions";
				internal const string BankReceipt = "bank_receipt";
				internal const string BankTransfer = "bank_transfer";
				internal const string CompanyDetails = "company_details";
				internal const string CostCentres = "cost_centres";
				internal const string CountryCodes = "country_codes";
				internal const string Currencies = "currencies";
				internal const string CurrencyIsoCodes = "currency_iso_codes";
				internal const string CustomerContacts = "customer_contacts";
				internal const string Customers = "customers";
				internal const string Departments = "departments";
				internal const string DespatchLineViews = "sop_order_despatch_line_views";
				internal const string NominalCodes = "nominal_codes";
				internal const string ProductGroups = "product_groups";
				internal const string ProductPriceViews = "product_price_views";
				internal const string Products = "products";
				internal const string PurchaseCreditNotes = "purchase_credit_notes";
				internal const string PurchaseInvoices = "purchase_invoices";
				internal const string PurchaseOrders = "pop_orders";
				internal const string PurchasePayments = "purchase_payments";
				internal const string PurchaseReceipts = "purchase_receipts";
				internal const string PurchaseTransactions = "purchase_posted_transactions";
				internal const string SalesAllocations = "sales_allocations";
				internal const string SalesCreditNotes = "sales_credit_notes";
				internal const string SalesInvoices = "sales_invoices";
				internal const string SalesOrders = "sop_orders";
				internal const string SalesPayments = "sales_payments";
				internal const string SalesReceipts = "sales_receipts";
				internal const string SalesTransactions = "sales_posted_transactions";
				internal const string Salutations = "salutations";
				internal const string Sites = "sites";
				internal const string SupplierContacts = "supplier_contacts";
				internal const string Suppliers = "suppliers";
				internal const string TaxCodes = "tax_codes";
				internal const string Warehouses = "warehouses";
				internal const string WarehouseHoldings = "warehouse_holdings";
			}
		}

		/// <summary>
		/// These labels call downloads exports and uploads imports, and DownloadSettings has the
		/// same text as Setting.BaseDateFilterableDownloadTaskExportSettings.
		/// </summary>
		public static class Category
		{
			public const string DownloadSettings = "Export Settings";
			public const string UploadSettings = "Import Settings";
		}

		public static class Default
		{
			/// <summary>
			/// Composite format strings with one {0} slot, so string.Format(OutputFileFormat,
			/// "customers") gives sage_200_online_export_customers.xml. The two import patterns
			/// differ from each other only in the _success or _fail suffix before the extension.
			/// </summary>
			internal const string OutputFileFormat = "sage_200_online_export_{0}.xml";
			internal const string SuccessFileFormat = "sage_200_online_import_{0}_success.xml";
			internal const string FailFileFormat = "sage_200_online_import_{0}_fail.xml";

			/// <summary>
			/// Public, unlike the file name patterns beside it, so other assemblies can read it,
			/// and as a const its value is compiled into them.
			/// </summary>
			public const int PageSize = 50;
		}

		/// <summary>
		/// InvalidConnection and ExpiredConnection tell the user to edit the connection and sign in
		/// again, while FailedToRenewAccessToken only states what failed.
		/// </summary>
		public static class Error
		{
			public const string InvalidConnection = "The connection details are not valid. Please edit the connection, sign in to Sage and select a company.";
			public const string ExpiredConnection = "Your refresh token for Sage has expired. Please edit the connection and log in to Sage again.";
			public const string FailedToRenewAccessToken = "Failed to renew the access token for Sage 200 Online";
		}

		/// <summary>
		/// Relative page paths inside one folder. Download members point to export- pages and
		/// upload members to import- pages, and each member name matches a member of Task.
		/// </summary>
		public static class HelpLinks
		{
			public const string Connection = "sage-200-online/connection.html";

			public const string DownloadBankPostedTransactions = "sage-200-online/export-bank-posted-transactions.html";
			public const string DownloadCostCentres = "sage-200-online/export-cost-centres.html";
			public const string DownloadCountryCodes = "sage-200-online/export-country-codes.html";
			public const string DownloadCurrencies = "sage-200-online/export-currencies.html";
			public const string DownloadCustomers = "sage-200-online/export-customers.html";
			public const string DownloadDepartments = "sage-200-online/export-departments.html";
			public const string DownloadDespatches = "sage-200-online/export-despatches.html";
			public const string DownloadNominalCodes = "sage-200-online/export-nominal-codes.html";
			public const string DownloadPriceBands = "sage-200-online/export-price-bands.html";
			public const string DownloadPurchaseOrders = "sage-200-online/export-purchase-orders.html";
			public const string DownloadPurchaseTransactions = "sage-200-online/export-purchase-transactions.html";
			public const string DownloadSalesOrders = "sage-200-online/export-sales-orders.html";
			public const string DownloadSalesTransactions = "sage-200-online/export-sales-transactions.html";
			public const string DownloadStockLevels = "sage-200-online/export-stock-levels.html";
			public const string DownloadStockRecords = "sage-200-online/export-stock-records.html";
			public const string DownloadSuppliers = "sage-200-online/export-suppliers.html";

			public const string UploadBankPayments = "sage-200-online/import-bank-payments.html";
			public const string UploadBankReceipts = "sage-200-online/import-bank-receipts.html";
			public const string UploadBankTransfers = "sage-200-online/import-bank-transfers.html";
			public const string UploadCustomers = "sage-200-online/import-customers.html";
			public const string UploadPurchaseCreditNotes = "sage-200-online/import-purchase-credit-notes.html";
			public const string UploadPurchaseInvoices = "sage-200-online/import-purchase-invoices.html";
			public const string UploadPurchaseOrders = "sage-200-online/import-purchase-orders.html";
			public const string UploadPurchasePayments = "sage-200-online/import-purchase-payments.html";
			public const string UploadPurchaseReceipts = "sage-200-online/import-purchase-receipts.html";
			public const string UploadSalesCreditNotes = "sage-200-online/import-sales-credit-notes.html";
			public const string UploadSalesInvoices = "sage-200-online/import-sales-invoices.html";
			public const string UploadSalesOrders = "sage-200-online/import-sales-orders.html";
			public const string UploadSalesPayments = "sage-200-online/import-sales-payments.html";
			public const string UploadSalesReceipts = "sage-200-online/import-sales-receipts.html";
			public const string UploadStockRecords = "sage-200-online/import-stock-records.html";
			public const string UploadSuppliers = "sage-200-online/import-suppliers.html";
		}

		/// <summary>
		/// Each setting name is paired with a constant of the same name plus a Description suffix,
		/// which holds its help text. The Base-prefixed names fall into connection, download,
		/// date-filterable download and upload groups, and the last pair belongs to trader uploads.
		/// </summary>
		public static class Setting
		{
			public const string BaseSage200OnlineTaskConnection = "Sage 200 Online Connection";
			public const string BaseSage200OnlineTaskConnectionDescription = "The connection to a Sage 200 Standard/Extra Online company.";

			public const string BaseDownloadTaskOutputFile = "Output File";
			public const string BaseDownloadTaskOutputFileDescription = "The file to save the exported records to.";
			public const string BaseDownloadTaskFilter = "Filter";
			/// <summary>
			/// The example in the description has the form field name, the operator eq, then a
			/// value.
			/// </summary>
			public const string BaseDownloadTaskFilterDescription = "The criteria to use to filter the records (e.g. id eq 1).";
			public const string BaseDownloadTaskPageSize = "Page Size";
			public const string BaseDownloadTaskPageSizeDescription = "The maximum number of records in each batch read from Sage. Increasing this will speed up the export but use more memory.";

			public const string BaseDateFilterableDownloadTaskExportSettings = "Export Settings";
			public const string BaseDateFilterableDownloadTaskExportSettingsDescription = "Used to determine whether all or only modified records will be exported.";

			public const string BaseUploadTaskInputFile = "Input File";
			public const string BaseUploadTaskInputFileDescription = "The file containing the records to import into Sage 200 Online.";
			public const string BaseUploadTaskSuccessFile = "Success File";
			public const string BaseUploadTaskSuccessFileDescription = "The file to save successfully imported records to.";
			public const string BaseUploadTaskFailFile = "Fail File";
			public const string BaseUploadTaskFailFileDescription = "The file to save records which failed to import.";

			public const string UploadTradersAutoGenerateReferences = "Auto Generate References";
			public const string UploadTradersAutoGenerateReferencesDescription = "Settings for auto generating account references";
		}

		/// <summary>
		/// Display names that use Export for every Download member and Import for every Upload
		/// member, the same wording as the page paths in HelpLinks.
		/// </summary>
		public static class Task
		{
			public const string DownloadBankPostedTransactions = "Export Bank Posted Transactions";
			public const string DownloadCostCentres = "Export Cost Centres";
			public const string DownloadCountryCodes = "Export Country Codes";
			public const string DownloadCurrencies = "Export Currencies";
			public const string DownloadCustomers = "Export Customers";
			public const string DownloadDepartments = "Export Departments";
			public const string DownloadDespatches = "Export Despatches";
			public const string DownloadNominalCodes = "Export Nominal Codes";
			public const string DownloadPriceBands = "Export Price Bands";
			public const string DownloadPurchaseOrders = "Export Purchase Orders";
			public const string DownloadPurchaseTransactions = "Export Purchase Transactions";
			public const string DownloadSalesOrders = "Export Sales Orders";
			public const string DownloadSalesTransactions = "Export Sales Transactions";
			public const string DownloadStockLevels = "Export Stock Levels";
			public const string DownloadStockRecords = "Export Stock Records";
			public const string DownloadSuppliers = "Export Suppliers";

			public const string UploadBankPayments = "Import Bank Payments";
			public const string UploadBankReceipts = "Import Bank Receipts";
			public const string UploadBankTransfers = "Import Bank Transfers";
			public const string UploadCustomers = "Import Customers";
			public const string UploadPurchaseCreditNotes = "Import Purchase Credit Notes";
			public const string UploadPurchaseInvoices = "Import Purchase Invoices";
			public const string UploadPurchaseOrders = "Import Purchase Orders";
			public const string UploadPurchasePayments = "Import Purchase Payments";
			public const string UploadPurchaseReceipts = "Import Purchase Receipts";
			/// <summary>
			/// This is the only task here with no HelpLinks member of the same name.
			/// </summary>
			public const string UploadSalesAllocations = "Import Sales Allocations";
			public const string UploadSalesCreditNotes = "Import Sales Credit Notes";
			public const string UploadSalesInvoices = "Import Sales Invoices";
			public const string UploadSalesOrders = "Import Sales Orders";
			public const string UploadSalesPayments = "Import Sales Payments";
			public const string UploadSalesReceipts = "Import Sales Receipts";
			public const string UploadStockRecords = "Import Stock Records";
			public const string UploadSuppliers = "Import Suppliers";
		}
	}
}
