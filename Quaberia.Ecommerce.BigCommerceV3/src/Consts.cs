/*
 * Holds the connector's string constants in nested static classes: the connector name, a date
 * format, API resource paths, property-grid category names, default file names, help page paths,
 * setting labels with their descriptions, and task names. Values are compile-time constants, so
 * they can appear directly in attribute arguments, as the Settings and Categories entries do on
 * the task properties.
 */
namespace Quaberia.Ecommerce.BigCommerceV3
{
    /// <summary>
    /// Stores constant values used by the connector.
    /// </summary>
    public class Consts
    {
        /// <summary>
        /// Used as the connection type name, as the system name on the task base class, and in the
        /// "No connection" error that RunInternal logs.
        /// </summary>
        internal const string ConnectorName = "BigCommerce V3";
        /// <summary>
        /// The T in the pattern is not a .NET format specifier, so it is copied literally between
        /// date and time. The pattern has no zone designator, so GetFormattedDateParameter converts
        /// to UTC before applying it.
        /// </summary>
        internal const string XsdDateFormat = "yyyy-MM-ddTHH:mm:ss";

        internal static class Api
        {
            /// <summary>
            /// Composite format with a single placeholder; each resource path below starts with its
            /// API version segment rather than a slash.
            /// </summary>
            internal const string BaseUrlFormat = "https://api.bigcommerce.com/stores/{0}";

            /// <summary>
            /// The paths mix API versions: categories, products and variants are v3, while
            /// customers, orders, order statuses and shipments are v2. The export base only reads
            /// pagination metadata when the response type is ApiResponseV3Array, so v2 endpoints
            /// page by record count instead.
            /// </summary>
            internal const string Categories = "v3/catalog/categories";
            internal const string Customers = "v2/customers";
            internal const string Orders = "v2/orders";
            internal const string OrderStatuses = "v2/order_statuses";
            internal const string Products = "v3/catalog/products";
            /// <summary>
            /// Shipments and Variants carry a {0} segment where the order or product identifier
            /// sits in the path, so they must go through string.Format before being used as a
            /// resource.
            /// </summary>
            internal const string Shipments = "v2/orders/{0}/shipments";
            internal const string Variants = "v3/catalog/products/{0}/variants";
        }

        /// <summary>
        /// Property-grid category names, unrelated to the Api.Categories resource path despite the
        /// shared name; BigCommerceSettings groups the connection pointer on every task.
        /// </summary>
        internal static class Categories
        {
            internal const string BigCommerceSettings = "BigCommerce Settings";

            internal const string CategorySettings = "Category Settings";
        }

        /// <summary>
        /// Default output file names: one file per export, and a success and fail pair for each
        /// import or update task, all XML.
        /// </summary>
        internal static class Default
        {
            // filenames
            internal const string CategoryExportFile = "big_commerce_export_categories.xml";
            internal const string CustomerExportFile = "big_commerce_export_customers.xml";
            internal const string CustomerSuccessFile = "big_commerce_import_customers_success.xml";
            internal const string CustomerFailFile = "big_commerce_import_customers_fail.xml";
            internal const string InventorySuccessFile = "big_commerce_update_inventory_success.xml";
            internal const string InventoryFailFile = "big_commerce_update_inventory_fail.xml";
            internal const string OrderExportFile = "big_commerce_export_orders.xml";
            internal const string OrderStatusSuccessFile = "big_commerce_update_order_status_success.xml";
            internal const string OrderStatusFailFile = "big_commerce_update_order_status_fail.xml";
            internal const string ProductExportFile = "big_commerce_export_products.xml";
            internal const string ProductSuccessFile = "big_commerce_import_products_success.xml";
            internal const string ProductFailFile = "big_commerce_import_products_fail.xml";
            internal const string ShipmentSuccessFile = "big_commerce_import_shipments_success.xml";
            internal const string ShipmentFailFile = "big_commerce_import_shipments_fail.xml";
        }

        /// <summary>
        /// Help page paths relative to the help site; Connection holds the same value written
        /// literally in the HelpLink attribute on the connection class.
        /// </summary>
        internal static class HelpLink
        {
            internal const string Connection = "bigcommerce-v3/connection.html";
            internal const string ExportCustomers = "bigcommerce-v3/export-customers.html";
            internal const string ExportOrders = "bigcommerce-v3/export-orders.html";
            internal const string ExportProducts = "bigcommerce-v3/export-products.html";
            internal const string UpdateInventory = "bigcommerce-v3/import-inventory-updates.html";
            internal const string UpdateOrderStatus = "bigcommerce-v3/import-order-updates.html";
            internal const string ImportProducts = "bigcommerce-v3/import-products.html";
            internal const string ImportShipments = "bigcommerce-v3/import-shipments.html";
        }

        /// <summary>
        /// Setting display names, each followed by its matching Description text, so a property
        /// takes a Name/NameDescription pair in its DisplayName and Description attributes. The
        /// Category entries label category filter settings, and CategoryId shows simply as "Id".
        /// </summary>
        internal static class Settings
        {
            internal const string CategoryId = "Id";
            internal const string CategoryIdDescription = "Filter results by a comma-seperated list of category IDs.";

            internal const string CategoryIsVisible = "Is Visible";
            internal const string CategoryIsVisibleDescription = "Filter items by if visible on the storefront.";

            internal const string CategoryMetaKeywords = "Keywords";
            internal const string CategoryMetaKeywordsDescription = "Filter items by keywords. eg. new, towel, bath";

            internal const string CategoryName = "Name";
            internal const string CategoryNameDescription = "Filter items by name.";

            internal const string CategoryPageTitle = "Page Title";
            internal const string CategoryPageTitleDescription = "Filter items by page_title.";

            internal const string CategoryParentId = "Parent Id";
            internal const string CategoryParentIdDescription = "Filter items by parent_id. If the category is a child or sub category it can be filtered with the parent_id.";

            internal const string ExportAddresses = "Export Addresses";
            internal const string ExportAddressesDescription = "Set to true to export detailed address information";

            internal const string ExportCoupons = "Export Coupons";
            internal const string ExportCouponsDescription = "Set to true to export detailed coupon information";

            internal const string ExportSettings = "Records to Export";
            internal const string ExportSettingsDescription = "Used to determine whether new, modified or all records will be exported.";

            internal const string ExportShippingAddresses = "Export Shipping Addresses";
            internal const string ExportShippingAddressesDescription = "Set to true to export detailed shipping address information";

            internal const string FailFile = "Fail File";
            internal const string FailFileDescription = "The XML file to output records that failed to import to.";

            internal const string InputFile = "Input File";
            internal const string InputFileDescription = "The XML file containing the records to import into BigCommerce";

            internal const string NotifyStage = "Notify Status ID";
            internal const string NotifyStageDescription = "The order status you want to update your orders to.";

            internal const string OrderStatus = "Order Status ID";
            internal const string OrderStatusDescription = "If set, only orders with this status ID will be exported.";

            internal const string OutputFile = "Output File";
            internal const string OutputFileDescription = "The file to save the exported records to";

            internal const string PageSize = "Page Size";
            internal const string PageSizeDescription = "The maximum number of records to fetch in each batch. Increasing this may speed up the export.";

            internal const string SuccessFile = "Success File";
            internal const string SuccessFileDescription = "The XML file to output successfully imported records to.";
        }

        /// <summary>
        /// Display names for the connector's tasks, one per export, import or update operation.
        /// </summary>
        internal static class Tasks
        {
            internal const string ExportCategories = "Export Categories";
            internal const string ExportCustomers = "Export Customers";
            internal const string ExportOrders = "Export Orders";
            internal const string ExportProducts = "Export Products";
            internal const string UpdateInventory = "Update Inventory";
            internal const string UpdateOrderStatus = "Update Order Status";
            internal const string ImportProducts = "Import Products";
            internal const string ImportShipments = "Import Shipments";
        }
    }
}
