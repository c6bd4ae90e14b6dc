/*
 * Holds the string constants that the connector's tasks and connection share: the API address
 * pattern, endpoint paths, default file names, help paths, and the labels and descriptions shown
 * for settings and tasks. Several of them are format patterns whose {0} is filled by string.Format
 * where they are used.
 */
namespace Quaberia.SAAS.ProSKU
{
    internal static class Consts
    {
        internal const string Connector = "ProSKU";
        /// <summary>
        /// The {0} receives an endpoint path from a task, or the path test during the connection
        /// check, so every request URL is this base address followed by that path.
        /// </summary>
        internal const string ApiUrl = "https://api.prosku.com/{0}";

        internal static class Categories
        {
            internal const string ProSKUSettings = "ProSKU Settings";
            internal const string ExportSettings = "Export Settings";
            internal const string ImportSettings = "Import Settings";
        }

        /// <summary>
        /// These are URL paths placed into ApiUrl. The import tasks also use them as the root
        /// element name of their success and fail files, and as the type string that fills the file
        /// names below.
        /// </summary>
        internal static class Endpoints
        {
            internal const string Adjustments = "adjustments";
            internal const string Despatches = "despatches";
            internal const string Orders = "orders";
            internal const string PreReceipts = "pre_receipts";
            internal const string Products = "products";
            internal const string Receipts = "receipts";
            internal const string StockChanges = "stock_changes";
            /// <summary>
            /// This is filled with a product code before it goes into ApiUrl, so for a code ABC the
            /// stock export reads products/ABC/stock.
            /// </summary>
            internal const string Stock = "products/{0}/stock";
        }

        internal static class Files
        {
            /// <summary>
            /// Each {0} receives the type string passed to the import or export base constructor,
            /// so ImportOrders defaults its input file to prosku_import_orders.xml.
            /// </summary>
            internal const string FailFile = "prosku_import_{0}_fail.xml";
            internal const string InputFile = "prosku_import_{0}.xml";
            internal const string OutputFile = "prosku_export_{0}.xml";
            internal const string SuccessFile = "prosku_import_{0}_success.xml";
        }

        internal static class HelpLinks
        {
            internal const string Connection = "prosku/connection.html";
            internal const string ExportAdjustments = "prosku/export-adjustments.html";
            internal const string ExportDespatches = "prosku/export-despatches.html";
            internal const string ExportReceipts = "prosku/export-receipts.html";
            internal const string ExportStockChanges = "prosku/export-stock-changes.html";
            internal const string ExportStock = "prosku/export-stock.html";
            internal const string ImportOrders = "prosku/import-orders.html";
            internal const string ImportPreReceipts = "prosku/import-pre-receipts.html";
            internal const string ImportProducts = "prosku/import-products.html";
        }

        internal static class Settings
        {
            internal const string ExportDate = "Export Date";
            internal const string ExportDateDescription = "Records created or modified beyond this date will be exported.";
            internal const string ProductCode = "Product Code";
            internal const string ProductCodeDescription = "Specify the product code you wish to export stock for.";
        }

        internal static class Tasks
        {
            internal const string ExportAdjustments = "Export Adjustments";
            internal const string ExportDespatches = "Export Despatches";
            internal const string ExportReceipts = "Export Receipts";
            internal const string ExportStockChanges = "Export Stock Changes";
            internal const string ExportStock = "Export Stock";
            internal const string ImportOrders = "Import Orders";
            internal const string ImportPreReceipts = "Import Pre Receipts";
            internal const string ImportProducts = "Import Products";
        }
    }
}
