/*
 * Gathers the Visualsoft component's fixed strings in nested groups: help page links per task,
 * setting display names with their descriptions, SOAP method names, task names, the connector name
 * and a product file type. The SOAP method names matter beyond display. The API client uses each
 * one as the SOAPAction suffix and as the body element name, and it expects the reply under that
 * name plus "Response". Changing one of those values therefore changes the wire format.
 */
using System;
using System.Linq;

namespace Quaberia.Ecommerce.Visualsoft
{
	/// <summary>
	/// Use the Consts class to store constants that can be referenced throughout the component.
	/// </summary>
	internal static class Consts
	{
		/// <summary>
		/// One documentation page per task and one for the connection; the keys line up with the
		/// names in Task.
		/// </summary>
		internal static class HelpLink
		{
			internal const String Connection = "https://workflow-docs.example/workflow/documentation/visualsoft/connection.html";
			internal const String ExportCustomers = "https://workflow-docs.example/workflow/documentation/visualsoft/export-customers.html";
			internal const String ExportOrders = "https://workflow-docs.example/workflow/documentation/visualsoft/export-orders.html";
			internal const String ExportProducts = "https://workflow-docs.example/workflow/documentation/visualsoft/export-products.html";
			internal const String ImportProducts = "https://workflow-docs.example/workflow/documentation/visualsoft/import-products.html";
			internal const String ImportStockLevels = "https://workflow-docs.example/workflow/documentation/visualsoft/import-stock-levels.html";
			internal const String NotifyOrders = "https://workflow-docs.example/workflow/documentation/visualsoft/notify-orders.html";
		}

		/// <summary>
		/// Unlike the other groups this class is not static, but it holds only constants.
		/// </summary>
		internal class Setting
		{
			/// <summary>
			/// The description ties this setting to downloads of orders that were not notified,
			/// matching OrderExportTypeEnum.NotNotified.
			/// </summary>
			internal const String Channel = "Channel";
            internal const String ChannelDescription = "The channel to export orders from. Only applies when downloading not notified orders.";

            // Connection Settings

            internal const String Connection = "Visualsoft Connection";
			internal const String ConnectionDescription = "The connection details for Visualsoft";
			internal const String DateModified = "Date Modified";
			internal const String DateModifiedDescription = "The rolling date to export modified records since.";

			// Export Customers

			internal const String CustomerExportType = "Export Type";
			internal const String CustomerExportTypeDescription = "Used to determine which records will be exported.";
			internal const String ExportDetailed = "Export Detailed";
			internal const String ExportDetailedDescription = "Set to true to export detailed information about each record, of false to export a summary.";
			internal const String ExportSettings = "Export Settings";
			internal const String ExportSettingsDescription = "Used to determine which records will be exported";

			internal const String FailFile = "Fail File";
			internal const String FailFileDescription = "The file to output records that failed to import to.";

			internal const String InputFile = "Input File";
			internal const String InputFileDescription = "The file to containing the records to import into Visualsoft.";

			/// <summary>
			/// The export types named in the description are exactly the CustomerExportTypeEnum
			/// values other than Modified.
			/// </summary>
			internal const String LookupValue = "Lookup Value";
			internal const String LookupValueDescription = "The value to use when the export type is set to LookupById, LookupByAccountNumber, LookupByName or LookupByEmail.";
			
			// Export Orders

			internal const String OrderIds = "Order IDs";
			/// <summary>
			/// The description states that these ids override the other order export settings.
			/// </summary>
			internal const String OrderIdsDescription = "Enter the IDs of orders to export. This will override the export settings.";

			internal const String OutputFile = "Output File";
			internal const String OutputFileDescription = "The file to export the records to.";
			
			internal const String PageSize = "Page Size";
			internal const String PageSizeDescription = "The number of records to download per page.";

			// Export Products

			internal const String ProductExportType = "Export Type";
			internal const String ProductExportTypeDescription = "Used to determine which records will be exported.";

			internal const String ProductReferences = "Product References";
			/// <summary>
			/// The description limits this setting to ProductExportTypeEnum.All.
			/// </summary>
			internal const String ProductReferencesDescription = "Enter a list of references to export specific products from Visualsoft. Only takes effect when the Export Type setting is set to 'All'.";

			internal const String SuccessFile = "Success File";
			internal const String SuccessFileDescription = "The file to output successfully imported records to.";

			internal const String Timeout = "Timeout";
			/// <summary>
			/// The value is in seconds; the API client multiplies it by 1000 for the HTTP timeout.
			/// </summary>
			internal const String TimeoutDescription = "The amount of time (in seconds) to wait for the Visualsoft API to respond to each request.";
		}

		/// <summary>
		/// Values must match the service's operation names exactly, because they become XML element
		/// names and SOAPAction suffixes.
		/// </summary>
		internal static class SoapMethods
		{
			// Customer Methods

			internal const String GetCustomer = "GetCustomer";

			// Order Methods

			internal const String GetOrders = "GetOrders";
			internal const String GetOrdersByDateRange = "GetOrdersByDateRange";

			// Product Methods

			internal const String GetProducts = "GetProducts";

			internal const String GetNewOrders = "GetNewOrders";
			internal const String GetUpdatedCustomers = "GetUpdatedCustomers";
			internal const String GetUpdatedProducts = "GetUpdatedProducts";
			internal const String GetUpdatedOrders = "GetUpdatedOrders";
			internal const String MarkOrdersAsDownloaded = "MarkOrdersAsDownloaded";
			internal const String SetStock = "SetStock";
			internal const String SubmitProducts = "SubmitProducts";
		}

		/// <summary>
		/// Task display names, paired with the HelpLink entries of the same name.
		/// </summary>
		internal static class Task
		{
			internal const String ExportCustomers = "Export Customers";
			internal const String ExportOrders = "Export Orders";
			internal const String ExportProducts = "Export Products";
			internal const String ImportProducts = "Import Products";
			internal const String ImportStockLevels = "Import Stock Levels";
			internal const String NotifyOrders = "Notify Orders";
		}

		/// <summary>
		/// Product file type value, "xml".
		/// </summary>
		internal const string ConnectorName = "Visualsoft";
		internal const string ProductFileType = "xml";
	}
}
