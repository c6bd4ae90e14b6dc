/*
 * String constants for the Magnetic HQ connector: REST URL templates and the endpoint, filter and
 * resource names that fill them, export and import file name patterns, and the names,
 * descriptions, help pages and task labels shown for settings. Nothing here runs. Values that
 * contain {0}-style placeholders are string.Format templates, so callers must supply arguments in
 * the order the numbering expects. Changing any value changes what is sent to Magnetic HQ, the
 * files written or the text users see.
 */
namespace Quaberia.CRM.MagneticHQ
{
	internal static class Consts
	{
		#region  Constants

		internal const string Connector = "Magnetic HQ";
		/// <summary>
		/// {0} takes the text of the response from Magnetic HQ, so that text is quoted unchanged
		/// inside the message.
		/// </summary>
		internal const string ErrorMessage = "Quaberia received the following response from Magnetic HQ: {0}";

		internal static class API
		{
			/// <summary>
			/// {0} and {1} fill two path segments and {2} fills the token query value; {3} is
			/// appended directly after the token, so anything placed there must be empty or start
			/// with an ampersand, as BaseFilterV2 does.
			/// </summary>
			internal const string v1Url = "https://app.magnetichq.com/Magnetic/rest/{0}/{1}?token={2}{3}";
			/// <summary>
			/// Same layout and placeholder numbering as v1Url, with an extra v2 path segment placed
			/// before {0}.
			/// </summary>
			internal const string v2Url = "https://app.magnetichq.com/Magnetic/rest/v2/{0}/{1}?token={2}{3}";

			internal static class Endpoints
			{
				/// <summary>
				/// Endpoint names come in V2 and V1 forms for the same area, such as accounts and
				/// accountsAPI; the core endpoint has only a V1 form.
				/// </summary>
				internal const string AccountsAPIV2 = "accounts";
				internal const string AccountsAPIV1 = "accountsAPI";
				internal const string ClientsAPIV2 = "clients";
				internal const string ClientsAPIV1 = "clientsAPI";
				internal const string CoreAPIV1 = "coreAPI";
			}
			
			internal static class Filters
			{
				/// <summary>
				/// Formatted with status, Equals and ISSUED it yields
				/// &amp;searchField[]=status&amp;searchOperator[]=Equals&amp;searchValue[]=ISSUED.
				/// Each formatted copy carries one field, operator and value triple, and the
				/// leading ampersand lets it go straight into {3} of v2Url.
				/// </summary>
				internal const string BaseFilterV2 = "&searchField[]={0}&searchOperator[]={1}&searchValue[]={2}";
				internal const string ApprovedAccountsCustomer = "approvedAccountsCustomer";
				internal const string ApprovedAccountsSupplier = "approvedAccountsSupplier";
				internal const string Modified = "modifiedDate";
				internal const string Status = "status";
			}
			
			internal static class Resources
			{
				internal const string Companies = "contactCompanies";
				internal const string Company = "company";
				internal const string Login = "login";
				internal const string PurchaseOrder = "purchaseOrder";
				internal const string PurchaseOrders = "purchaseOrders";
				internal const string TaxInvoice = "taxInvoice";
				internal const string TaxInvoices = "taxInvoices";
			}
		}
		
		internal static class Categories
		{
			internal const string ExportSettings = "Export Settings";
			internal const string ImportSettings = "Import Settings";
		}

		internal static class Files
		{
			/// <summary>
			/// With the Files.Types value customers, this gives magnetic_hq_export_customers.xml.
			/// The same value in UpdateFailFileBase gives magnetic_hq_import_customers_fail.xml.
			/// </summary>
			internal const string DownloadFileBase = "magnetic_hq_export_{0}.xml";
			internal const string UpdateFailFileBase = "magnetic_hq_import_{0}_fail.xml";
			internal const string UpdateFileBase = "magnetic_hq_import_{0}.xml";
			internal const string UpdateSuccessFileBase = "magnetic_hq_import_{0}_success.xml";
			
			internal static class Types
			{
				internal const string Companies = "companies";
				internal const string Customers = "customers";
				internal const string PurchaseOrders = "purchase_orders";
				internal const string Suppliers = "suppliers";
				internal const string TaxInvoices = "tax_invoices";
			}
		}

		internal static class HelpLinks
		{
			/// <summary>
			/// Paths are relative and all sit under magnetichq/, so a base location has to be
			/// prepended before they can be opened.
			/// </summary>
			internal const string Connection = "magnetichq/connection.html";
			internal const string ExportCustomers = "magnetichq/export-customers.html";
			internal const string ExportPurchaseOrders = "magnetichq/export-purchase-orders.html";
			internal const string ExportSuppliers = "magnetichq/export-suppliers.html";
			internal const string ExportTaxInvoices = "magnetichq/export-tax-invoices.html";
			internal const string ImportCustomers = "magnetichq/import-customers.html";
			internal const string ImportPurchaseOrders = "magnetichq/import-purchase-orders.html";
			internal const string ImportSuppliers = "magnetichq/import-suppliers.html";
			internal const string ImportTaxInvoices = "magnetichq/import-tax-invoices.html";
		}

		internal static class Settings
		{
			/// <summary>
			/// Each setting name has a matching Description constant with its help text.
			/// SearchField, SearchOperator and SearchValue correspond to the three placeholders of
			/// BaseFilterV2.
			/// </summary>
			internal const string ExportAll = "Export All";
			internal const string ExportAllDescription = "Set to true to export all records from Magnetic HQ";
			internal const string ExportDate = "Export Date";
			internal const string ExportDateDescription = "If Export All is set to false, records beyond this date will be exported from Magnetic HQ.";
			internal const string ExportSettings = "Export Settings";
			internal const string ExportSettingsDescription = "Expand this setting to configure your export options.";
			internal const string Filters = "Filters";
			internal const string FiltersDescription = "Optionally filter your export from Magnetic HQ";
			internal const string LiteralValue = "Literal Value";
			internal const string LiteralValueDescription = "Provide either a literal or non literal value for your filter.";
			internal const string SearchField = "Search Field";
			internal const string SearchFieldDescription = "The field you're looking to filter on.";
			internal const string SearchOperator = "Search Operator";
			internal const string SearchOperatorDescription = "The operator for your filter, e.g Equals.";
			internal const string SearchValue = "Search Value";
			internal const string SearchValueDescription = "The value of the field you're filtering on.";
			internal const string Status = "Status";
			internal const string StatusDescription = "Export records of this status";
		}

		internal static class Tasks
		{
			/// <summary>
			/// The text is what users see, not the member name: UpdateSuppliers reads Import
			/// Suppliers and UpdateTaxInvoices reads Import Tax Invoices.
			/// </summary>
			internal const string ExportCustomers = "Export Customers";
			internal const string ExportPurchaseOrders = "Export Purchase Orders";
			internal const string ExportSuppliers = "Export Suppliers";
			internal const string ExportTaxInvoices = "Export Tax Invoices";
			internal const string ImportCustomers = "Import Customers";
			internal const string ImportPurchaseOrders = "Import Purchase Orders";
			internal const string UpdateSuppliers = "Import Suppliers";
			internal const string UpdateTaxInvoices = "Import Tax Invoices";
		}

		internal static class TruthTypes
		{
			/// <summary>
			/// Singular PascalCase names, unlike the snake_case plurals used in Files.Types.
			/// </summary>
			internal const string Customer = "Customer";
			internal const string PurchaseOrder = "PurchaseOrder";
			internal const string Supplier = "Supplier";
			internal const string TaxInvoice = "TaxInvoice";
		}

		#endregion
	}
}
