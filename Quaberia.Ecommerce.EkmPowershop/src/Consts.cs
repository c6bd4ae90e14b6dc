using System.Linq;

namespace Quaberia.Ecommerce.EkmPowershop
{
    /// <summary>
    /// Shared names for the EKM tasks, their settings and help pages, and the workflow variable
    /// keys that hold the connection values.
    /// </summary>
    internal class Consts
    {
        /// <summary>
        /// The name of the connection between this task and EKM.
        /// </summary>
        public const string Connector = "EKM";

        /// <summary>
        /// These strings are the display names of the tasks, so changing one renames the task that
        /// users see.
        /// </summary>
        public static class Task
        {
            /// <summary>
            /// Gets the name of the task that exports customers to an XML file.
            /// </summary>
            public const string ExportCustomers = "Export Customers";
            /// <summary>
            /// Gets the name of the task that exports orders to an XML file.
            /// </summary>
            public const string ExportOrders = "Export Orders";
            /// <summary>
            /// Gets the name of the task that exports stock levels to an XML file.
            /// </summary>
            public const string ExportStockLevels = "Export Stock Level";
            /// <summary>
            /// Gets the name of the task that updates stock levels.
            /// </summary>
            public const string ImportStockLevels = "Update Stock Level";
            /// <summary>
            /// Gets the name of the task that updates order statuses.
            /// </summary>
            public const string UpdateOrderStatus = "Update Order Status";
        }

        /// <summary>
        /// Each setting name is paired with its description and used in the DisplayName and
        /// Description attributes of the task properties.
        /// </summary>
        public static class Setting
        {
            public const string CustomerDetails = "Customer Details";
            public const string CustomerDetailsDescription = "Set to true to export full details for each customer (may be slow if there are many customers to export).";
            public const string DownloadAll = "Export All";
            /// <summary>
            /// Export All and Export From work together: only when Export All is false is the
            /// Export From date sent to EKM.
            /// </summary>
            public const string DownloadAllDescription = "Set to true to export all orders, or false to export only new orders since this task was last ran.";
            public const string DownloadFrom = "Export From";
            public const string DownloadFromDescription = "If Export All is set to false, any orders updated since this date will be exported from EKM.";
            public const string OrderDetails = "Order Details";
            public const string OrderDetailsDescription = "Set to true to export full details for each order(may be slow if there are many orders to export).";
            public const string OrderId = "Order ID";
            public const string OrderIdDescription = "The ID number of the order to update.";
            public const string OrderStatus = "Order Status";
            public const string OrderStatusDescription = "Select a status to only export orders at a particular status.";
            public const string OutputFile = "Output File";
            public const string OutputFileDescription = "The file to save the exported records to.";
            public const string ProductCode = "Product Code";
            public const string ProductCodeDescription = "The product code of the product to set the stock level of.";
            public const string StockLevel = "Stock Level";
            public const string StockLevelDescription = "The amount of stock.";
        }

        // --- Help Links ---
        internal static class HelpLink
        {
            /// <summary>
            /// Help pages are relative to this folder, so every link below changes together if it
            /// moves.
            /// </summary>
            internal const string BaseUrl = "ekm/";
            internal const string Connection = BaseUrl + "connection.html";
            internal const string ExportCustomers = BaseUrl + "export-customers.html";
            internal const string ExportOrders = BaseUrl + "export-orders.html";
            internal const string ImportStockLevels = BaseUrl + "import-stock-levels.html";
            internal const string UpdateOrderStatus = BaseUrl + "update-order-statuses.html";
        }

        // Workflow Variables
        public const string ENDPOINT = Connector + ".ENDPOINT";
        /// <summary>
        /// Workflow variable keys are the connector name plus a suffix, for example "EKM.API_KEY";
        /// EkmBase reads, writes and removes variables by these exact keys.
        /// </summary>
        public const string API_KEY = Connector + ".API_KEY";
    }
}
