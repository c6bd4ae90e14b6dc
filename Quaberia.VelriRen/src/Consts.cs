/*
 * Holds the connector's fixed strings in one static class. These are key names in the same dotted
 * form as the batch id key, login result and error texts with user-facing versions, and nested
 * groups of category names, help page paths, setting captions with descriptions, and task names.
 * Nothing here runs logic: the task classes either read these members or repeat the same text as
 * literals, so the two have to be kept equal by hand. Every public member is a const except four
 * static string fields near the end, which are read at run time instead of being copied into
 * callers.
 */
using System;

namespace Quaberia.VelriRen
{
	/// <summary>
	/// Static, so it is never instantiated: values are reached as Consts.X, and the nested groups
	/// as Consts.Settings.X, Consts.Tasks.X and so on.
	/// </summary>
	public static class Consts
	{
		#region statics
		/// <summary>
		/// Being a const, this text and every const below is copied into each assembly that uses it
		/// when that assembly is compiled, so a changed value reaches callers only after they are
		/// rebuilt.
		/// </summary>
		public const string CLIENT_ID = "YOUR_CLIENT_ID";
		/// <summary>
		/// These names have the same dotted upper-case form as BATCH_ID, which GetBatch, PostBatch
		/// and PostBatchTask use as a key in Parent.Variables; changing the text changes the name
		/// under which a value is stored or found.
		/// </summary>
		public  const string COMPANY = "VELRIREN.COMPANY";
		public  const string USERNAME = "VELRIREN.USERNAME";
		public  const string PASSWORD = "VELRIREN.PASSWORD";
		public  const string SITE = "VELRIREN.SITE";
		public  const string DIRECTORY = "VELRIREN.DIRECTORY";
		public  const string USE_SSL = "VELRIREN.USESSL";
		/// <summary>
		/// A second set of keys for the integrator login, kept apart from the plain COMPANY, SITE,
		/// USERNAME and PASSWORD keys above.
		/// </summary>
		public  const string INTEGRATOR_LOGIN_COMPANY = "VELRIREN.INTEGRATOR.COMPANY";
		public  const string INTEGRATOR_LOGIN_SITE = "VELRIREN.INTEGRATOR.SITE";
		public  const string INTEGRATOR_LOGIN_USERNAME = "VELRIREN.INTEGRATOR.USERNAME";
		public  const string INTEGRATOR_LOGIN_PASSWORD = "VELRIREN.INTEGRATOR.PASSWORD";
		/// <summary>
		/// The INTEGRATOR_LOGIN_* messages come in pairs: a plain text and a _FRIENDLY text written
		/// for the user, which sometimes takes format arguments.
		/// </summary>
		public const string INTEGRATOR_LOGIN_INCORRECT_USERNAME_PASSWORD = "Username or password is incorrect";
		public const string INTEGRATOR_LOGIN_INCORRECT_USERNAME_PASSWORD_FRIENDLY = "The Integrator Login Username or Password is incorrect. Please check the credentials provided";
		public const string INTEGRATOR_LOGIN_INCORRECT_COMPANY = "Cannot find company in velriren config.xml";
		/// <summary>
		/// Takes two format arguments, {0} the company and {1} the site, so a String.Format call
		/// with fewer than two arguments throws FormatException.
		/// </summary>
		public const string INTEGRATOR_LOGIN_INCORRECT_COMPANY_FRIENDLY = "The Company '{0}' could not be found on the Site '{1}'.";
		public const string INTEGRATOR_LOGIN_INCORRECT_SITE = "The remote name could not be resolved";
		/// <summary>
		/// Takes one format argument, {0} the site URL entered by the user.
		/// </summary>
		public const string INTEGRATOR_LOGIN_INCORRECT_SITE_FRIENDLY = "The Site '{0}' could not be resolved. Please ensure you are providing the correct Site URL.";
		/// <summary>
		/// Both this text and its friendly form use {0} for the API name; for example String.Format
		/// with "Company" yields "You do not have access to the Company api on this server".
		/// </summary>
		public const string INTEGRATOR_LOGIN_INVALID_ACCESS = "You do not have access to the {0} api on this server";
		public const string INTEGRATOR_LOGIN_INVALID_ACCESS_FRIENDLY = "Unable to connect to the VelriRen {0} API. Please ensure you are providing the correct details and that the integrator login is configured with the appropriate permissions on VelriRen.";
		/// <summary>
		/// Same wording as the static VALID_DETAILS field further down; they are separate members,
		/// so editing one leaves the other unchanged.
		/// </summary>
		public const string INTEGRATOR_VALID_DETAILS = "Successfully logged in to VelriRen.";
		public const string INTEGRATOR_INVALID_DETAILS = "Unable to login to VelriRen";

		#region Categories
		/// <summary>
		/// The text "Velriren Settings" is also typed as a literal in the [Category] attributes of
		/// GetReports, PostBatch, PostBatchTask and VelriRenQuery, so renaming it here does not
		/// regroup those properties.
		/// </summary>
		internal static class Categories
		{
			internal const string VelrirenSettings = "Velriren Settings";
			internal const string RecreateBatchSettings = "Recreate Batch Settings";
		}
		#endregion

		#region Help Links
		/// <summary>
		/// Relative page paths, all under velriren/ with no host part, so a base address has to be
		/// placed in front of them before they can be opened.
		/// </summary>
		internal static class HelpLink
		{
			internal const string Connection = "velriren/connection.html";
			/// <summary>
			/// The page for creating a batch is the import-accounting-batches page, while
			/// ExportBatches below points at export-accounting-batches; the two names differ only
			/// in that prefix.
			/// </summary>
			internal const string CreateAccountingBatch = "velriren/import-accounting-batches.html";
			/// <summary>
			/// ExportAccountingBatch and ExportBatches lead to different pages, matching the two
			/// separate task names Tasks.ExportAccountingBatch and Tasks.ExportBatches.
			/// </summary>
			internal const string ExportAccountingBatch = "velriren/export-gl-batch.html";
			internal const string ExportActivities = "velriren/export-activities.html";
			internal const string ExportAgreements = "velriren/export-agreements.html";
			internal const string ExportAgreementTypes = "velriren/export-agreement-types.html";
			internal const string ExportBatches = "velriren/export-accounting-batches.html";
			internal const string ExportBillingCycles = "velriren/export-billing-cycles.html";
			internal const string ExportCatalogItems = "velriren/export-catalog-items.html";
			internal const string ExportCompanies = "velriren/export-companies.html";
			internal const string ExportDepartments = "velriren/export-departments.html";
			internal const string ExportInvoices = "velriren/export-invoices.html";
			internal const string ExportLocations = "velriren/export-locations.html";
			internal const string ExportMembers = "velriren/export-members.html";
			internal const string ExportProjects = "velriren/export-projects.html";
			internal const string ExportPurchaseOrders = "velriren/export-purchase-orders.html";
			internal const string ImportActivities = "velriren/import-activities.html";
			internal const string ImportAgreements = "velriren/import-agreements.html";
			internal const string ImportCompanies = "velriren/import-companies.html";
			internal const string ImportInvoicePayments = "velriren/import-invoice-payments.html";
			internal const string ImportProjects = "velriren/import-projects.html";
		}
		#endregion

		#region settings

		/// <summary>
		/// Captions and descriptions for task settings. Each caption X has a partner, mostly named
		/// XDescription, though ReferencesToFetchPageSize pairs with
		/// ReferencesToFetchDescriptionPageSize and ExcludedExpenseeRecId with
		/// ExcludedExpenseRecIdDescription. Some captions equal [DisplayName] literals on shown
		/// tasks, such as "Include Report Fields" on GetReports.IncludeFields.
		/// </summary>
		internal static class Settings
		{
			internal const string ExportUnpostedInvoices = "Export Unposted Invoices";
			internal const string ExportUnpostedInvoicesDescription = "Export Unposted Invoices";

			internal const string ExportUnpostedExpenses = "Export Unposted Expenses";
			internal const string ExportUnpostedExpensesDescription = "Export Unposted Invoices";

			internal const string ExportUnpostedProcurements = "Export Unposted Procurements";
			internal const string ExportUnpostedProcurementsDescription = "Export Unposted Procurements";

			internal const string SummarizeInvoices = "Summarize Invoices";
			internal const string SummarizeInvoicesDescription = "Optionally specify whether you would like invoice data to be Default, Condensed or Detailed. If not specified then Default will be used.";

			/// <summary>
			/// Matches the [DisplayName] and [Description] literals on PostBatchTask.GlEntryIds,
			/// whose value is appended after GLEntryRecIDList_ unchanged, so it must already be
			/// comma separated.
			/// </summary>
			internal const string GLEntryIds = "GL Entry IDs";
			internal const string GLEntryIdsDescription = "Optional comma separated list of entry ids to notify in the batch.";

			internal const string OwnerLevel = "Owner Level (Location) Id";
			internal const string OwnerLevelDescription = "Optional owner level Id of the records to return. i.e. The location Id that the records belong to. Leave empty to return all.";

			internal const string OwnerLevelName = "Owner Level (Location) Name";
			internal const string OwnerLevelNameDescription = "Optional owner level name of the records to return. i.e. The location name that the records belong to. Leave empty to return all.";

			internal const string ReExportBatchId = "Re-export Batch Id";
			internal const string ReExportBatchIdDescription = "If you would like to re-export a previously updated batch then specifiy the id of the batch here. You can find out the id of the batch as it relates to the batch identifier by using the Export Batches task. (Optional)";

			internal const string GLBatchId = "GL Batch ID";
			internal const string GLBatchIdDescription = "the id of the batch to be recreated";

			/// <summary>
			/// Only this caption's description carries a doc comment; the other captions and
			/// descriptions are plain strings.
			/// </summary>
			internal const string ThruDate = "Thru Date";
			/// <summary>
			/// If no thru date is given, VelriRen uses the current date, so only records up to
			/// today are included.
			/// </summary>
			internal const string ThruDateDescription = "Optional thru date for the latest date of records to include. VelriRen will default to the current date if not provided so that only records up to todays date will be included in the export.";

			/// <summary>
			/// The included and excluded record id settings come as a pair for each record kind:
			/// invoices here, then expenses, then inventory.
			/// </summary>
			internal const string ExcludedInvoiceRecId = "Excluded Invoice Record ID's";
			internal const string ExcludedInvoiceRecIdDescription = "The id's of invoices from the batch which should be recreated.";

			internal const string IncludedInvoiceRecId = "Included Invoice Record ID's";
			internal const string IncludedInvoiceRecIdDescription = "The id's of invoices from the batch which should be recreated";

			internal const string ExcludedExpenseeRecId = "Excluded Expense Record ID's";
			internal const string ExcludedExpenseRecIdDescription = "The id's of expenses from the batch which should be recreated.";



			internal const string IncludedExpenseRecId = "Included Expense Record ID's";
			internal const string IncludedExpenseRecIdDescription = "The id's of expenses from the batch which should be recreated";

			internal const string ExcludedInventoryRecId = "Excluded Inventory Record ID's";
			internal const string ExcludedInventoryRecIdDescription = "The id's of inventories from the batch which should be recreated.";

			internal const string IncludedInventoryRecId = "Included Inventory Record ID's";
			internal const string IncludedInventoryRecIdDescription = "The id's of inventories from the batch which should be recreated";

			/// <summary>
			/// Per its description, one setting takes either a file path or the XML text itself, so
			/// whatever reads it has to tell the two apart.
			/// </summary>
			internal const string Input = "Input";
			internal const string InputDescription = "The file path of the XML data to upload to VelriRen, or the XML itself.";

			internal const string OutputFile = "Output File";
			internal const string OutputFileDescription = "The file path to write the data exported from VelriRen to.";

			internal const string IncludeReportFields = "Include Report Fields";
			internal const string IncludeReportFieldsDescription = "Set to true to list all available fields for each report.";

			internal const string ReportName = "Report Name";
			internal const string ReportNameDescription = "Specify the name of the report you want to run.";

			internal const string ReportFilter = "Report Filter";
			internal const string ReportFilterDescription = "Optionally specify a filter to limit the results returned by the report.";

			internal const string ReportOrder = "Report Order";
			internal const string ReportOrderDescription = "Optionally specify the fields to control the order of the output of the report.";

			internal const string ReportLimit = "Report Limit";
			internal const string ReportLimitDescription = "Optionally specify a limit to control the number of results returned by the report.";

			internal const string ReportSkip = "Report Skip";
			internal const string ReportSkipDescription = "Optionally specify an amount of records to skip when generating the report, allows for paging of data.";

			internal const string IsOpen = "Is Open";
			internal const string IsOpenDescription = "Open indicator";

			internal const string DownloadRelatedProductInformation = "Export Related Product Information";
			internal const string DownloadRelatedProductInformationDescription = "Specify true if you would like to export the related product information for each VelriRen Opportunity Item that is related to a product on VelriRen. (The VelriRen Integrator Login you are using must have access to the VelriRen Product Api).";

			internal const string DateModified = "Date Modified";
			internal const string DateModifiedDescription = "Used when querying VelriRen for New or Modified records (e.g. only records with an update date after this date will be exported).";

			internal const string DateCreated = "Date Created";
			internal const string DateCreatedDescription = "Used when querying VelriRen for New records (e.g. only records with an created date after this date will be exported).";

			/// <summary>
			/// One caption covers three choices (modified, new or all); DateModified and
			/// DateCreated above describe the cut-off dates for the first two.
			/// </summary>
			internal const string ExportType = "Export Modified, New or All Records";
			internal const string ExportTypeDescription = "If modified, new or all records should be exported.";

			internal const string TimeZone = "Time Zone";
			internal const string TimeZoneDescription = "The Time Zone configured on the CW Server.";


			internal const string VelriRenRestConnection = "VelriRen Connection";
			internal const string VelriRenRestConnectionDescription = "Select the VelriRen connection to use.";

			/// <summary>
			/// The description gives 1000 as the largest page size; ReferencesToFetchPageSize below
			/// states the same bound for references.
			/// </summary>
			internal const string PageSize = "Page Size";
			internal const string PageSizeDescription = "The number of records to fetch per page (max 1000). Increasing this will reduce the number of requests to the VelriRen API.";

			internal const string Conditions = "Conditions";
			internal const string ConditionsDescription = "Filters the results returned by that API, based on the value of one or more fields.";

			internal const string ChildConditions = "Child Conditions";
			internal const string ChildConditionsDescription = "Filters the results returned by that API, based on the value of one or more fields listed within an array.";

			internal const string CustomFieldConditions = "Custom Field Conditions";
			internal const string CustomFieldConditionsDescription = "Filters the results returned by that API, based on the value of one or more custom fields.";

			internal const string ReferencesToFetch = "References To Fetch";
			internal const string ReferencesToFetchDescription = "Enter the names of reference fields to fetch the related records.";

			internal const string ReferencesToFetchPageSize = "References To Fetch Page Size";
			internal const string ReferencesToFetchDescriptionPageSize = "The number of References to fetch per page (max 1000). Increasing this will reduce the number of requests to the VelriRen API.";

			internal const string InputFile = "Input File";
			internal const string InputFileDescription = "The XML file containing the records to import into VelriRen";

			internal const string SuccessFile = "Success File";
			internal const string SuccessFileDescription = "The XML file to output successfully imported records to.";

			internal const string FailFile = "Fail File";
			internal const string FailFileDescription = "The XML file to output records that failed to import to.";

			internal const string MatchCompaniesOn = "Match Companies On";
			internal const string MatchCompaniesOnDescription = "Select the fields to use when searching for matching companies in VelriRen. This is used when an id or externalId is not supplied in the XML.";

			internal const string ExportItemLines = "Export Item Lines";
			internal const string ExportItemLinesDescription = "Set to true to export item line information for each order";


			internal const string ExportInvoiceItemLines = "Export Product Lines";
			internal const string ExportInvoiceItemLinesDescription = "Set to true to export product item line information for each invoice";
		}
		#endregion

		#region Tasks

		/// <summary>
		/// Display names of tasks. PostBatchTask takes its Name from CreateAccountingBatch, and the
		/// same text also appears as a literal in its [TaskAttribute], as "Export Reports List"
		/// does for GetReports, so the attribute and the constant must be changed together.
		/// </summary>
		internal static class Tasks
		{
			#region Accounting

			/// <summary>
			/// ExportAccountingBatch and ExportBatches ("Export Accounting Batches") are two
			/// separate tasks, even though their names are close.
			/// </summary>
			internal const string ExportAccountingBatch = "Export Accounting Batch";
			internal const string CreateAccountingBatch = "Create Accounting Batch";
			internal const string RecreateAccountingBatch = "Recreate Accounting Batch";
			internal const string UpdateInvoicePayments = "Update Invoice Payments";
			internal const string ImportInvoicePayments = "Import Invoice Payments";

			#endregion

			#region Reporting

			internal const string ExportReportsList = "Export Reports List";
			internal const string ExportReportQuery = "Export Report Query";

			#endregion

			#region Connection

			internal const string ExportActivities = "Export Activities";
			internal const string ExportAgreements = "Export Agreements";
			internal const string ExportAgreementTypes = "Export Agreement Types";
			internal const string ExportBatches = "Export Accounting Batches";
			internal const string ExportBillingCycles = "Export Billing Cycles";
			internal const string ExportCatalogItems = "Export Catalog Items";
			internal const string ExportCompanies = "Export Companies";
			internal const string ExportDepartments = "Export Departments";
			internal const string ExportInvoices = "Export Invoices";
			internal const string ExportLocations = "Export Locations";
			internal const string ExportOpportunities = "Export Opportunities";
			internal const string ExportProjects = "Export Projects";
			internal const string ExportPurchaseOrders = "Export Purchase Orders";
			internal const string ExportMembers = "Export Members";

			internal const string ImportActivities = "Import Activities";
			internal const string ImportAgreements = "Import Agreements";
			internal const string ImportCompanies = "Import Companies";
			internal const string ImportOpportunities = "Import Opportunities";
			internal const string ImportProjects = "Import Projects";

			#endregion
		}
		#endregion

		/// <summary>
		/// GetBatch.GetParamList stores a new GUID under this key in Parent.Variables, and
		/// PostBatch and PostBatchTask read it back under the same key, so both send the same
		/// GLBatchID. Because this is a static field rather than a const, a reassignment at run
		/// time moves every one of them to the new key.
		/// </summary>
		public static string BATCH_ID = "VELRIREN.BATCHID";
		public static string VALID_DETAILS = "Successfully logged in to VelriRen.";
		/// <summary>
		/// Not the same wording as INTEGRATOR_INVALID_DETAILS, which omits the request to check the
		/// details.
		/// </summary>
		public static string INVALID_DETAILS = "Unable to login to VelriRen, please check details provided.";
		public static string TIMED_OUT = "The request timed out, try increasing the 'Timeout (Milliseconds)' value on the Connection.";

		public const string ConnectorName = "VelriRen";
		/// <summary>
		/// Defined from ConnectorName, so the two always hold the same text.
		/// </summary>
		public const string RestConnectionName = ConnectorName;

		public const string RestRequiredInfoMissing = "Required information is missing from the connection details entered.";
		/// <summary>
		/// The version text and the API path below are separate values; changing one does not
		/// update the other.
		/// </summary>
		public const string REST_API_VERSIONS = "3.0.0";
		public const string RestApiPath = "/v4_6_release/apis/3.0";
		#endregion
	}
}
