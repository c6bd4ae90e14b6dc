/*
 * Gathers the string constants shared by the BigCommerce connection and tasks: workflow variable
 * keys, property-grid category and setting labels, help page paths and task names.
 */
namespace Quaberia.Ecommerce.BigCommerce
{
    internal class Consts
    {
		/// <summary>
		/// Keys passed to WorkflowVariableKey on the BcConnection properties, one per property.
		/// </summary>
		public const string USERNAME = "BIG_COMMERCE.Username";
		public const string API_TOKEN = "BIG_COMMERCE.ApiToken";
		public const string URL = "BIG_COMMERCE.ApiUrl";

        #region Classes

        internal static class Categories
        {
			internal const string BigCommerceSettings = "Big Commerce Settings";
        }

		internal static class HelpLink
		{
			/// <summary>
			/// Relative help page paths used in HelpLink attributes.
			/// </summary>
			internal const string Connection = "bigcommerce/connection.html";
			internal const string ExportCustomers = "bigcommerce/export-customers.html";
			internal const string ExportOrders = "bigcommerce/export-orders.html";
			internal const string ExportProducts = "bigcommerce/export-products.html";
			internal const string UpdateInventory = "bigcommerce/import-inventory-updates.html";
			internal const string UpdateOrderStatus = "bigcommerce/import-orders-updates.html";
			internal const string ImportProducts = "bigcommerce/import-products.html";
			internal const string ImportShipments = "bigcommerce/import-shipments.html";
		}

		internal static class Tasks
		{
			internal const string ExportCustomers = "Export Customers";
			internal const string ExportOrders = "Export Orders";
			internal const string ExportProducts = "Export Products";
			/// <summary>
			/// This value, trailing space included, serves as both the Task attribute name and the
			/// default Name of UpdateInventory, so any edit changes both.
			/// </summary>
			internal const string UpdateInventory = "Import Inventory Updates ";
			internal const string UpdateOrderStatus = "Import Order Status Updates";
			internal const string ImportProducts = "Import Products";
			internal const string ImportShipments = "Import Shipments";
		}

		internal static class Settings
		{
			/// <summary>
			/// Labels and descriptions shared by the export and import tasks, so tasks that offer
			/// the same option show identical text.
			/// </summary>
			internal const string ExportAll = "Export All";
			internal const string ExportAllDescription = "Set to true to export all records, or false to export only new or updated records since this task was last ran.";
			internal const string ExportStage = "Export Stage";
			internal const string ExportStageDescription = "Only orders with this status will be exported, unless set to Any.";
			internal const string NotifyStage = "Notify Stage";
			internal const string NotifyStageDescription = "The stage you want to update your orders to.";
		}

		#endregion
	}	
}
