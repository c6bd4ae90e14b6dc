using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms.Design;
using FileHelpers;
using Quaberia.Core.Connections;
using Quaberia.Core.Log;
using Quaberia.Core.Objects;
using Quaberia.Core.TypeConverters;
using Quaberia.SAAS.Peoplevox.Attributes;
using Quaberia.SAAS.Peoplevox.UI;

namespace Quaberia.SAAS.Peoplevox
{
    namespace Editors
    {
		public class ReportColumnEditor : UITypeEditor
		{
			public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
			{
				return UITypeEditorEditStyle.DropDown;
			}

			public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
			{
				if (context == null ||
					context.Instance == null ||
					!(context.Instance is Quaberia.Core.Task) ||
					provider == null)
				{
					return value;
				}

				QuaberiaObject columns = new QuaberiaObject();
				IWindowsFormsEditorService wfes = null;

				#region Get the peoplevox connection pointer

				// Get the peoplevox connection pointer
				PeoplevoxConnection connection = null;
				string template = string.Empty;

				try
				{
					var propInfo = context.Instance.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).Where(p => p.PropertyType == typeof(ConnectionPointer<PeoplevoxConnection>)).FirstOrDefault();

					if (propInfo != null)
					{
						var connectionPointer = (ConnectionPointer<PeoplevoxConnection>)propInfo.GetValue(context.Instance);

						// Get the peoplevox connection
						using (var connectionService = new ConnectionService())
						{
							connection = connectionPointer.GetConnection(connectionService);
						}
					}
				}
				catch (Exception ex)
				{
					if (Quaberia.Core.RunTime.CanLog)
					{
						Quaberia.Core.RunTime.ActiveWorkflow.Log.Error(ex);
					}
				}

				#endregion

				#region Check we have a valid peoplevox connection

				if (connection != null && connection.Connect(PersistentConnectionService.Instance, new NullLog()) == true)
				{
					try
					{
						var templateAttributes = context.Instance.GetType().GetCustomAttributes(typeof(TemplateAttribute), true) as TemplateAttribute[];

						if (templateAttributes != null && templateAttributes.Count() > 0)
						{
							template = templateAttributes[0].Name;
						}
						else
						{
							template = context.Instance.GetType().GetProperty("TemplateName").GetValue(context.Instance).ToString();
						}
					}
					catch (Exception ex)
					{
						if (Quaberia.Core.RunTime.CanLog)
						{
							Quaberia.Core.RunTime.ActiveWorkflow.Log.Error(ex);
						}
					}

					#region Show the report selector

					try
					{
						//Show the report selector
						wfes = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
						columns = (QuaberiaObject)value ?? new QuaberiaObject();
						using (ReportColumnSelector columnSelector = new ReportColumnSelector(wfes, connection, template, (List<string>)columns))
						{
							wfes.DropDownControl(columnSelector);
							columns = (QuaberiaObject)columnSelector.Values;
						}

						connection.Close();
					}
					catch (Exception ex)
					{
						if (Quaberia.Core.RunTime.CanLog)
						{
							Quaberia.Core.RunTime.ActiveWorkflow.Log.Error(ex);
						}
					}
					finally
					{
						wfes = null;
					}

					#endregion
				}
				else
				{
					string message = "Please check your connection in Connection Manager.";

					if (connection == null)
					{
						message = String.Format("No connection to {0} has been selected in the task settings.", Consts.Connector);
					}

					//Show the report column selector
					wfes = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
					columns = (QuaberiaObject)value ?? new QuaberiaObject();
					using (ReportColumnSelector columnSelector = new ReportColumnSelector(wfes, (List<string>)columns, "Failed to connect to Peoplevox. " + message))
					{
						wfes.DropDownControl(columnSelector);
					}
				}

				#endregion
				return columns;
			}
		}
	}

	namespace Converters
    {
		public class ColumnConverter : TypeConverter
		{
			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
			{
				QuaberiaObject columns = (QuaberiaObject)value;
				if (columns.Type == QuaberiaObjectType.ListValue)
				{
					var count = ((List<string>)columns).Count;

					if (count > 0)
					{
						return string.Format("{0} column{1} selected", count, (count == 1 ? "" : "s"));
					}
					else
					{
						return "Exporting all columns";
					}
				}

				return base.ConvertTo(context, culture, value, destinationType);
			}
		}

		public class MatchCustomersSuppliersOnConverter : ListConverter<Enums.MatchCustomersSuppliersOnEnum>
		{
			public MatchCustomersSuppliersOnConverter()
			{
				Label = "match field";
			}
		}

		public class PeoplevoxListConverter : ConverterBase
		{
			public override object StringToField(string from)
			{
				throw new NotSupportedException();
			}

			public override string FieldToString(object from)
			{
				return string.Empty;
			}
		}

		public class SearchClauseConverter : ListConverter<Quaberia.SAAS.Peoplevox.Objects.SearchClause>
		{
			public SearchClauseConverter()
			{
				Label = "search clause";
			}
		}

		public class SubSearchClauseConverter : ListConverter<Quaberia.SAAS.Peoplevox.Objects.SubSearchClause>
		{
			public SubSearchClauseConverter()
			{
				Label = "sub search clause";
			}
		}
	}

	namespace Attributes
	{
		[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
		public class TemplateAttribute : Attribute
		{
			#region Private members

			private string _name;

			#endregion

			#region Constructors

			public TemplateAttribute(string name)
			{
				_name = name;
			}

			#endregion

			#region Public properties

			public string Name
			{
				get
				{
					return _name;
				}
				set
				{
					_name = value;
				}
			}

			#endregion
		}
	}

	#region Consts

	internal static class Consts
	{
		internal const string Connector = "Peoplevox";

		internal static class Categories
		{
			internal const string ConnectionSettings = "Connection Settings";
			internal const string CustomerSettings = "Customer Settings";
			internal const string DataSettings = "Data Settings";
			internal const string ExportSettings = "Export Settings";
			internal const string ImportSettings = "Import Settings";
			internal const string ItemTypeSettings = "Item Type Settings";
			internal const string PeoplevoxSettings = Consts.Connector + " Settings";
			internal const string ProcessSettings = "Process Settings";
			internal const string RetrySettings = "Retry Settings";
			internal const string SalesOrderSettings = "Sales Order Settings";
			internal const string SupplierSettings = "Suppliers Settings";
			internal const string XmlSettings = "Xml Settings";
		}

		internal static class Defaults
		{
			public const string DefaultDateTimeFormats = "dd/MM/yyyy HH:mm:ss;dd/MM/yyyy HH:mm;dd/MM/yyyy;";
			public const string DefaultDateTimeTimeZoneInfoId = "GMT Standard Time";
		}

		internal static class Files
		{
			internal const string BaseExportFile = "peoplevox_export_{0}.xml";
			internal const string BaseImportFailFile = "peoplevox_import_{0}_fail.xml";
			internal const string BaseImportfile = "peoplevox_import_{0}.xml";
			internal const string BaseImportSuccessFile = "peoplevox_import_{0}_success.xml";

			internal static class Templates
			{
				internal const string Carriers = "carriers";
				internal const string Customers = "customers";
				internal const string CustomerAddresses = "customer_addresses";
				internal const string Despatches = "despatches";
				internal const string DespatchSummary = "despatch_summary";
				internal const string GoodsIn = "goods_in_summary";
				internal const string Inventory = "inventory";
				internal const string ItemAvailability = "item_availability";
				internal const string ItemMovements = "item_movements";
				internal const string ItemTypes = "item_types";
				internal const string ItemTypeGroups = "item_type_groups";
				internal const string ItemTypeKitting = "item_type_kitting";
				internal const string ItemTypeSuppliers = "item_type_suppliers";
				internal const string Locations = "locations";
				internal const string LocationTypes = "location_types";
				internal const string PackageTypes = "package_types";
				internal const string PaymentMethods = "payment_methods";
				internal const string PurchaseOrders = "purchase_orders";
				internal const string PurchaseOrderItems = "purchase_order_items";
				internal const string Removals = "removals";
				internal const string ReturnReasons = "return_reasons";
				internal const string ReturnsSummary = "returns_summary";
				internal const string Roles = "roles";
				internal const string SalesOrders = "sales_orders";
				internal const string SalesOrderItems = "sales_order_items";
				internal const string ServiceTypes = "service_types";
				internal const string Sites = "sites";
				internal const string SupplierAddresses = "supplier_addresses";
				internal const string Suppliers = "suppliers";
				internal const string TaxCodes = "tax_codes";
				internal const string Users = "users";
			}
		}

		internal static class HelpLinks
		{
			internal const string Connection = "peoplevox/connection.html";
			internal const string ExportCustomers = "peoplevox/export-customers.html";
			internal const string ExportDespatchSummary = "peoplevox/export-despatches.html";
			internal const string ExportGoodsInSummary = "peoplevox/export-goods-in.html";
			internal const string ExportInventory = "peoplevox/export-inventory.html";
			internal const string ExportItemAvailability = "peoplevox/export-item-availability.html";
			internal const string ExportItemMovements = "peoplevox/export-item-movements.html";
			internal const string ExportItemTypes = "peoplevox/export-item-types.html";
			internal const string ExportPurchaseOrders = "peoplevox/export-purchase-orders.html";
			internal const string ExportReport = "peoplevox/export-report.html";
			internal const string ExportReturnsSummary = "peoplevox/export-returns.html";
			internal const string ExportSalesOrders = "peoplevox/export-sales-orders.html";
			internal const string ExportServiceTypes = "peoplevox/export-service-types.html";
			internal const string ExportSites = "peoplevox/export-sites.html";
			internal const string ExportTemplate = "peoplevox/export-template.html";
			internal const string ImportCustomers = "peoplevox/import-customers.html";
			internal const string ImportItemTypeKittings = "";
			internal const string ImportItemTypes = "peoplevox/import-item-types.html";
			internal const string ImportPurchaseOrders = "peoplevox/import-purchase-orders.html";
			internal const string ImportSalesOrders = "peoplevox/import-sales-orders.html";
			internal const string ImportSuppliers = "peoplevox/import-suppliers.html";
		}

		internal static class Logging
		{
			internal static class Errors
			{
				internal const string CheckingExistsError = "There was an error checking if the {0} '{1}' exists: {2}";
				internal const string Credentials = "Please make sure you have provided valid credentials (username, password, clientId and website)";
				internal const string CustomerValidation = "Reference is a required field on Customers, please provide this in your data and try again or change your 'Match Customers On' settings.";
				internal const string InvalidItem = "You have provided an item that does not exist in Peoplevox and auto create item types is set to false. Please create an item with the '{0}' set to '{1}' and try again.";
				internal const string NoData = "You have not provided any data for importing into Peoplevox.";
				internal const string NoItemsPerPage = "You have not provided a value for filtering items per page.";
				internal const string SupplierValidation = "Reference is a required field on Suppliers, please provide this in your data and try again or change your 'Match Suppliers On' settings.";
				internal const string UpdateCustomerNameError = "There was an error updating the customer name for sales order '{0}' customer '{1}' in Peoplevox: {2}";
				internal const string Validation = "'{0}' is a required field on {1}, please provide this in your data and try again.";
				internal const string Website = "You have provided an invalid website address, please make sure it starts with http:// or https://";
			}

			internal static class Warnings
			{
				internal const string AutoCreateItemGroups = "Quaberia received the following response from Peoplevox when trying to create item group {0}: {1}";
				internal const string CustomerNoMatchingFields = "You have selected matching fields on your task but there is no customer data for sales order '{0}'. Matching will be skipped. Please refer to the documentation, {1}, for further information on matching customers.";
				internal const string DefaultItemTypeCodeDoesNotExist = "The default item type code '{0}' does not exist in Peoplevox.";
				internal const string NoCustomerNoMatchingFields = "You have not provided a value in the customer field for sales order '{0}' and you have not provided any matching fields in your task settings. The customer field will blank on the sales order in Peoplevox.";
				internal const string NoMatchingCustomer = "Could not find a matching customer and auto create customer is false for sales order '{0}' based on your match fields: {1}. The customer field will blank on the sales order in Peoplevox.";
				internal const string NoMatchValue = "You are matching {0} on {1} but you have not provided a value in this field. Matching will be skipped for this record.";
				internal const string NoMatchingSupplier = "Could not find a matching supplier and auto create supplier is false for purchase order '{0}' based on your match fields: {1}. The supplier field will blank on the purchase order in Peoplevox.";
				internal const string NoSupplierNoMatchingFields = "You have not provided a value in the supplier field for purchase order '{0}' and you have not provided any matching fields in your task settings. The supplier field will blank on the purchase order in Peoplevox.";
				internal const string SupplierNoMatchingFields = "You have selected matching fields on your task but there is no supplier data for purchase order '{0}'. Matching will be skipped. Please refer to the documentation, {1}, for further information on matching suppliers.";
			}
		}

		internal static class Settings
		{
			internal const string AutoCreateCustomers = "Auto Create Customers";
			internal const string AutoCreateCustomersDescription = "Optionally create customer records based on your match field task settings and the CustomerData in the XML you provide.";

			internal const string AutoCreateItemGroups = "Auto Create Item Groups";
			internal const string AutoCreateItemGroupsDescription = "Optionally automatically create item groups as part of the import";

			internal const string AutoCreateItemTypes = "Auto Create Item Types";
			internal const string AutoCreateItemTypesDescription = "Optionally automatically create item types if they do not exist in Peoplevox.";

			internal const string AutoCreateSuppliers = "Auto Create Suppliers";
			internal const string AutoCreateSuppliersDescription = "Optionally create supplier records based on your match field task settings and the SupplierData in the XML you provide.";

			internal const string ApiCallDelay = "API Call Delay";
			internal const string ApiCallDelayDescription = "The number of seconds to wait between sending requests to the Peoplevox API";

			internal const string Columns = "Columns";
			internal const string ColumnsDescription = "Optionally list the columns you wish to export from Peoplevox.";

			internal const string Connection = Consts.Connector + " Connection";
			internal const string ConnectionDescription = "The connection details for Peoplevox.";

			internal const string CreatedSince = "Export Date";
			internal const string CreatedSinceDescription = "The rolling date to export records from";

			internal const string DateCreatedField = "Date Created Field";
			internal const string DateCreatedFieldDescription = "The date field on the report for Quaberia to use to retrieve new records. Leave empty to export all records.";

			internal const string DefaultItemTypeCode = "Default Item Type Code";
			internal const string DefaultItemCodeDescription = "Optionally set the item code to this value when the item type does not exist";

			internal const string DownloadAll = "Export All";
			internal const string DownloadAllDescription = "Optionally download all records from Peoplevox";

			internal const string DownloadAsElements = "Export As Elements";
			internal const string DownloadAsElementsDescription = "Optionally export the report fields as elements rather than attribtues";

			internal const string ExportDespatchSummary = "Export Despatch Summary";
			internal const string ExportDespatchSummaryDescription = "Optionally export the related despatch summary for each sales order.";

			internal const string ExportGoodsInSummary = "Export Goods In Summary";
			internal const string ExportGoodsInSummaryDescription = "Optionally export the related goods in summary for each purchase order.";

			internal const string ExportItemInventoryChanges = "Export Item Inventory Changes";
			internal const string ExportItemInventoryChangesDescription = "Optionally export inventory changes for each item type from the past 30 days.";

			internal const string ExportItemInventorySummary = "Export Item Inventory Summary";
			internal const string ExportItemInventorySummaryDescription = "Optionally export the inventory summary for each item site location in the output.";

			internal const string ExportItemInventorySummaryAllSites = "Export Item Inventory Summary All Sites";
			internal const string ExportItemInventorySummaryAllSitesDescription = "Optionally include the inventory summary all sites report for each item in the output.";

			internal const string ExportItemTypes = "Export Item Types";
			internal const string ExportItemTypesDescription = "Optionally export the item type data associated with each inventory item.";

			internal const string ExportOutstandingAllocations = "Export Outstanding Allocations";
			internal const string ExportOutstandingAllocationsDescription = "Optionally export any outstanding sales order allocations for each item included in the output.";

			internal const string ExportPurchaseOrders = "Export Purchase Orders";
			internal const string ExportPurchaseOrdersDescription = "Optionally export the purchase order related to each goods in record.";

			internal const string ExportSalesOrders = "Export Sales Orders";
			internal const string ExportSalesOrdersDescription = "Optionally export the sales order related to each despatch record.";

			internal const string FailFile = "Fail File";
			internal const string FailFileDescription = "The file to write failed records to";

			internal const string InputFile = "Input File";
			internal const string InputFileDescription = "The file containing records to import";

			internal const string ItemsPerPage = "Items Per Page";
			internal const string ItemsPerPageDescription = "Specify the amount of items to import/export per page.";

			internal const string ItemTypeName = "Item Type Name";
			internal const string ItemTypeNameDescription = "When automatically creating item type records, use the value of this field to set the item type name.";

			internal const string MatchCustomersOn = "Match Customers On";
			internal const string MatchCustomersOnDescription = "Optionally match customers on a number of fields";

			internal const string MatchItemTypesOn = "Match Item Types On";
			internal const string MatchItemTypesOnDescription = "Match the item code value from your item to one of these fields";

			internal const string MatchSuppliersOn = "Match Suppliers On";
			internal const string MatchSuppliersOnDescription = "Optionally match suppliers on a number of fields";

			internal const string OrderByField = "Order By Field";
			internal const string OrderByFieldDescription = "The field to use to order the records by. If left empty, it will default to the date created field.";

			internal const string OutputFile = "Output File";
			internal const string OutputFileDescription = "The file to save downloaded records to";

			internal const string RemoveItems = "Remove Items";
			internal const string RemoveItemsDescription = "Optionally remove items that are not provided as part of the items collection.";

			internal const string Retry = "Retry";
			internal const string RetryDescription = "Optionally import failed records. ";

			internal const string RetryEnabled = "Enabled";
			internal const string RetryEnabledDescription = "Set this to true to re import records that have failed for certain errors";

			internal const string RetrySalesOrdersArchive = "Archive";
			internal const string RetrySalesOrdersArchiveDescription = "Optionally archive records after they have not been imported.";

			internal const string RetryArchiveDays = "Archive Days";
			internal const string RetryArchiveDaysDescription = "If Archive is set to true, archive records that have not been imported after this many days.";

			internal const string RetryErrors = "Errors";
			internal const string RetryErrorsDescription = "If Retry is true then attempt to import sales order again that have failed for these errors.";

			internal const string RetryFolder = "Folder";
			internal const string RetryFolderDescription = "Write retry records to this folder.";

			internal const string Root = "Root";
			internal const string RootDescription = "The name of the root element of your output file.";

			internal const string Row = "Row";
			internal const string RowDescription = "The name of each row element in your output file.";

			internal const string SearchClauses = "Search Clauses";
			internal const string SearchClausesDescription = "Optionally apply search clauses to your export";

			internal const string PreventReprocessing = "Prevent Reprocessing";
			internal const string PreventReprocessingDescription = "Enable this setting to prevent Quaberia processing records that have already been imported.";

			internal const string Site = "Site";
			internal const string SiteDescription = "The site selected here will be used when you do not provide a value in your data.";

			internal const string SuccessFile = "Success File";
			internal const string SuccessFileDescription = "The file to write successful records to";

			internal const string Template = "Template";
			internal const string TemplateDescription = "Enter the name of the template you wish to export from Peoplevox.";

			internal const string ValidateTemplates = "Validate Templates";
			internal const string ValidateTemplatesDescription = "Optionally validate the templates in Peoplevox by comparing them with the objects configured in Quaberia.";

			internal const string Timeout = "Timeout (In Minutes)";
			internal const string TimeoutDescription = "Amount of time (in minutes) to allow Quaberia to run an operation";

			internal const string UpdateCustomerName = "Update Customer Name";
			internal const string UpdateCustomerNameDescription = "Optionally update the related customer record name in Peoplevox.";
		}

		internal static class Tasks
		{
			internal const string ExportCustomers = "Export Customers";
			internal const string ExportDespatches = "Export Despatches";
			internal const string ExportDespatchSummary = "Export Despatch Summary";
			internal const string ExportGoodsIn = "Export Goods Ins";
			internal const string ExportInventory = "Export Inventory";
			internal const string ExportItemAvailability = "Export Item Availability";
			internal const string ExportItemMovement = "Export Item Movements";
			internal const string ExportItemTypes = "Export Item Types";
			internal const string ExportItemTypeGroups = "Export Item Type Groups";
			internal const string ExportPurchaseOrders = "Export Purchase Orders";
			internal const string ExportReport = "Export Report";
			internal const string ExportReturnsSummary = "Export Returns Summary";
			internal const string ExportSalesOrders = "Export Sales Orders";
			internal const string ExportServiceTypes = "Export Service Types";
			internal const string ExportSites = "Export Sites";
			internal const string ExportTemplate = "Export Template";
			internal const string ImportCustomers = "Import Customers";
			internal const string ImportItemTypeKittings = "Import Item Type Kittings";
			internal const string ImportItemTypes = "Import Item Types";
			internal const string ImportPurchaseOrders = "Import Purchase Orders";
			internal const string ImportSalesOrders = "Import Sales Orders";
			internal const string ImportSuppliers = "Import Suppliers";
			internal const string GetDataTask = "Get Data Task";
			internal const string SaveDataTask = "Save Data Task";
		}

		internal static class Templates
		{
			internal const string Carriers = "Carriers";
			internal const string Customers = "Customers";
			internal const string CustomerAddresses = "Customer addresses";
			internal const string Despatches = "Despatches";
			internal const string DespatchSummary = "Despatch summary";
			internal const string GoodsInSummary = "Goods in summary";
			internal const string IncrementalChangesReportV1 = "Incremental Changes Report v1";
			internal const string ItemAvailabilityLatestReconciliation = "Item availability latest reconciliation";
			internal const string ItemInventorySummary = "Item inventory summary";
			internal const string ItemInventorySummaryAllSites = "Item inventory summary all sites";
			internal const string ItemMovementHistory = "Item movement history";
			internal const string ItemTypes = "Item types";
			internal const string ItemTypeGroups = "Item type groups";
			internal const string ItemTypeKitting = "Item type kittings";
			internal const string ItemTypeSuppliers = "Item type suppliers";
			internal const string Locations = "Locations";
			internal const string LocationTypes = "Location types";
			internal const string PackageTypes = "Package types";
			internal const string PaymentMethods = "Payment methods";
			internal const string PurchaseOrders = "Purchase orders";
			internal const string PurchaseOrderItems = "Purchase order items";
			internal const string Removals = "Removals";
			internal const string ReturnReasons = "Return reasons";
			internal const string ReturnsSummary = "Returns summary";
			internal const string Roles = "Roles";
			internal const string SalesOrders = "Sales orders";
			internal const string SalesOrdersAllocated = "Sales orders allocated";
			internal const string SalesOrderItems = "Sales order items";
			internal const string ServiceTypes = "Service types";
			internal const string Sites = "Sites";
			internal const string SupplierAddresses = "Supplier addresses";
			internal const string Suppliers = "Suppliers";
			internal const string TaxCodes = "Tax codes";
			internal const string Users = "Users";
		}
	}

	#endregion
}

namespace Quaberia.SAAS.Peoplevox.Enums
{
	#region Enums

	public enum ComparisonEnum
	{
		[Description("{0}.Contains({1})")]
		Contains,
		[Description("{0}.EndsWith({1})")]
		EndsWith,
		[Description("{0} == {1}")]
		Equals,
		[Description("{0}.Equals({1})")]
		Equals2,
		[Description("{0} > {1}")]
		GreaterThan,
		[Description("{0} >= {1}")]
		GreaterThanOrEqualTo,
		[Description("{0} < {1}")]
		LessThan,
		[Description("{0} <= {1}")]
		LessThanOrEqualTo,
		[Description("!{0}.Contains({1})")]
		NotContains,
		[Description("{0} != {1}")]
		NotEqualTo,
		[Description("!{0}.Equals({1})")]
		NotEqualTo2,
		[Description("{0}.StartsWith({1})")]
		StartsWith
	}

	public enum ItemTypeNameEnum
	{
		None,
		Attribute1,
		Attribute2,
		Attribute3
	}

	public enum MatchCustomersSuppliersOnEnum
	{
		Name,
		FirstName,
		LastName,
		Phone,
		Mobile,
		Email
	}

	public enum MatchItemTypesOnEnum
	{
		ItemCode,
		Barcode,
		Name,
		DefaultSuppliersPartNumber,
		Attribute1,
		Attribute2,
		Attribute3,
		Attribute4,
		Attribute5,
		Attribute6,
		Attribute7,
		Attribute8,
		Attribute9,
		Attribute10,
		Attribute11,
		Attribute12,
		Attribute13,
		Attribute14,
		Attribute15,
		Off
	}

	public enum MethodEnum
	{
		Export,
		Import
	}

	public enum OperatorEnum
	{
		AND,
		OR
	}

	#endregion
}

namespace Quaberia.SAAS.Peoplevox.Objects
{
	#region Customer types

	public enum CustomerType
	{
		Business,
		Individual
	}

	#endregion

	#region Sales order stuff

	public enum SalesOrderStatusEnum
	{
		New,
		Open,
		Allocated,
		BeingPicked,
		Picked,
		Despatched,
		Cancelled,
		PartiallyAllocated,
		PartiallyPicked,
		PartiallyDespatched
	}

	#endregion
}

namespace Quaberia.SAAS.Peoplevox.PVXService
{
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.peoplevox.net/")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
	[System.Serializable()]
	public enum IntegrationResponseStatuses
	{
		Error = 0,
		Success = 1
	}
}
