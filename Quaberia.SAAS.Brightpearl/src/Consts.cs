/*
 * Holds the constants the Brightpearl connector shares: API URL templates, header names,
 * throttling defaults, resource and field names, error texts, help-page paths, and the labels of
 * settings and tasks. BrightpearlApiClient formats BaseUrl with the data centre and account code.
 * SendRequest adds the two credential headers to each request and retry, reads the two throttling
 * headers from responses, and uses the error texts when it logs throttling waits and throws
 * exceptions. All members are compile-time constants grouped in nested static classes.
 */
namespace Quaberia.SAAS.Brightpearl
{
	using Objects;

	internal static class Consts
	{
		internal const string ConnectorName = "Brightpearl";
		/// <summary>
		/// Formatted with a type name, so "Contact" gives "ArrayOfContact".
		/// </summary>
		internal const string XmlArrayFormat = "ArrayOf{0}";

		internal static class Api
		{
			internal const string BaseUrl = "https://ws-{0}.brightpearl.com/2.0.0/{1}";
			internal const int SearchPageSize = 500;
			internal const int GetPageSize = 200;
			internal const string AppRefHeader = "brightpearl-app-ref";
			internal const string AccountTokenHeader = "brightpearl-account-token";
			/// <summary>
			/// SetThottlingLimits changes the limits only when both of these headers are present.
			/// Both values go through int.Parse, so a non-integer value throws. The next-period
			/// value is counted in milliseconds from the current time.
			/// </summary>
			internal const string RequestsRemainingHeader = "brightpearl-requests-remaining";
			internal const string NextThrottlePeriodHeader = "brightpearl-next-throttle-period";
			/// <summary>
			/// Used at construction and whenever a response lacks the throttling headers:
			/// RemainingRequests becomes 1 and the next period starts 60000 ms (one minute) later.
			/// SendRequest therefore sleeps only after a response has reported zero remaining
			/// requests.
			/// </summary>
			internal const int ThrottlePeriodMilliseconds = 60000;

			/// <summary>
			/// Resource names form the path after "{service}-service/". Search adds "-search", so
			/// ProductResource under the product service gives
			/// ".../product-service/product-search".
			/// </summary>
			internal const string BrandResource = "brand";
			internal const string ContactResource = "contact";
			internal const string CurrencyResource = "currency";
			internal const string CustomerPaymentResource = "customer-payment";
			internal const string CustomFieldResource = "custom-field";
			internal const string OrderResource = "order";
			internal const string OrderStatusResource = "order-status";
			internal const string OrderTypeResource = "order-type";
			internal const string PostalAddressResource = "postal-address";
			internal const string PriceListResource = "price-list";
			internal const string ProductResource = "product";
			internal const string ProductTypeResource = "product-type";
			internal const string SeasonResource = "season";
			internal const string ShippingMethodResource = "shipping-method";
			internal const string SupplierPaymentResource = "supplier-payment";
			internal const string TaxCodeResource = "tax-code";
			internal const string WarehouseResource = "warehouse";

			internal const string BrandIdField = "brandId";
			internal const string ContactIdField = "contactId";
			internal const string OrderIdField = "orderId";
			internal const string ProductIdField = "productId";

			/// <summary>
			/// Custom DateTime format. The T is not a format specifier, so it appears literally
			/// between date and time, with no fractional seconds or offset.
			/// </summary>
			internal const string DateFormat = "yyyy-MM-ddTHH:mm:ss";
		}

		internal static class Category
		{
			internal const string ExportSettings = "Export Settings";
			internal const string ImportSettings = "Import Settings";
		}

		internal static class Error
		{
			internal const string InvalidConnection = "The connection to Brightpearl is invalid. Please check that all the required information has been provided.";
			/// <summary>
			/// Used when a 401 response has no parsable error list. When errors are parsed, their
			/// text is the message instead.
			/// </summary>
			internal const string Unauthorized = "Your access token may have expired or been revoked. Please re-authenticate the connection to Brightpearl.";
			/// <summary>
			/// {0} receives delay.Seconds, only the seconds component of the wait, so a wait of 1
			/// minute 5 seconds is logged as 5 seconds.
			/// </summary>
			internal const string RequestThottled = "Unable to send the request due to throttling limits. Waiting {0} seconds before sending the request.";
			/// <summary>
			/// Thrown as a ConnectionException by SendRequest when no response was obtained after a
			/// 503 reply had used up the retries.
			/// </summary>
			internal const string ServiceUnavailable = "503 - Service Unavailable. This could mean the Brightpearl API is currently offline, your account is not accessible, or the request was throttled by Brightpearl.";
		}

		internal static class HelpLink
		{
			/// <summary>
			/// Paths are relative, with no leading slash.
			/// </summary>
			internal const string Connection = "brightpearl/connection.html";
			internal const string ExportContacts = "brightpearl/export-contacts.html";
			internal const string ExportOrders = "brightpearl/export-orders.html";
			internal const string ExportProducts = "brightpearl/export-products.html";
			internal const string UpdateOrderStatuses = "brightpearl/update-order-status.html";
			internal const string ImportContacts = "brightpearl/import-contacts.html";
			internal const string ImportOrders = "brightpearl/import-orders.html";
			internal const string ImportProducts = "brightpearl/import-products.html";
		}

		internal static class Setting
		{
			/// <summary>
			/// Settings come in pairs: a display name followed by its description.
			/// </summary>
			internal const string BaseBrightpearlTaskConnection = "Brightpearl Connection";
			internal const string BaseBrightpearlTaskConnectionDescription = "The connection to Brightpearl.";
			internal const string BaseExportOutputFile = "Output File";
			internal const string BaseExportOutputFileDescription = "The file to save the exported records to.";
			internal const string BaseExportDownloadCustomFields = "Export Custom Fields";
			internal const string BaseExportDownloadCustomFieldsDescription = "Set to true to export custom field values.";
			internal const string BaseExportDownloadDetails = "Export Details";
			internal const string BaseExportDownloadDetailsDescription = "Set to true to export related data for each record.";
			internal const string BaseExportDownloadSettings = "Export Settings";
			internal const string BaseExportDownloadSettingsDescription = "Used to determine whether new, modified or all records will be exported.";
			internal const string BaseExportFilter = "Filter";
			internal const string BaseExportFilterDescription = "Specify criteria for the export, e.g. firstName=John. Use the list option to specify multiple criteria.";
			internal const string BaseExportIdSet = "ID Set";
			/// <summary>
			/// The ID Set text describes the accepted syntax: comma-separated IDs and hyphenated
			/// ranges, given in ascending order.
			/// </summary>
			internal const string BaseExportIdSetDescription = "Specify the record IDs to export, e.g. 1,3,5-8. Note that they must be in numerical order.";
			internal const string BaseImportInputFile = "Input File";
			internal const string BaseImportInputFileDescription = "The file containing the records to import to Brightpearl.";
			internal const string BaseImportSuccessFile = "Success File";
			internal const string BaseImportSuccessFileDescription = "The file successfully imported records will be saved to.";
			internal const string BaseImportFailFile = "Fail File";
			internal const string BaseImportFailFileDescription = "The file failed records will be saved to.";
			internal const string DownloadContactsContactType = "Contact Type";
			internal const string DownloadContactsContactTypeDescription = "Choose the type of contacts to export.";
			internal const string DownloadOrdersExportPayments = "Export Payments";
			internal const string DownloadOrdersExportPaymentsDescription = "Set to true to export the customer/supplier payments associated with each sales/purchase order.";
			internal const string DownloadOrdersOrderTypeId = "Order Type ID";
			internal const string DownloadOrdersOrderTypeIdDescription = "Choose the type of orders to export.";
			internal const string DownloadOrdersOrderStatusId = "Order Status ID";
			internal const string DownloadOrdersOrderStatusIdDescription = "Choose the status of orders to export.";
			internal const string DownloadProductsProductStatus = "Product Status";
			internal const string DownloadProductsProductStatusDescription = "Enter the status of the products to export.";
			internal const string UploadOrdersDefaultSku = "Default SKU";
			internal const string UploadOrdersDefaultSkuDescription = "The SKU to use when the SKU specified in the XML doesn't exist in Brightpearl.";
		}

		internal static class Task
		{
			internal const string ExportContacts = "Export Contacts";
			internal const string ExportOrders = "Export Orders";
			internal const string ExportProducts = "Export Products";
			internal const string UpdateOrderStatuses = "Update Order Statuses";
			internal const string ImportContacts = "Import Contacts";
			internal const string ImportOrders = "Import Orders";
			internal const string ImportProducts = "Import Products";
		}
	}
}
