/*
 * Holds the fixed text for talking to ShipStation and for presenting this integration: the API
 * root and resource paths, help page links, setting labels paired with their descriptions, and
 * task names. Every value is a const string, so the compiler copies it into each place that uses
 * it. The nested classes only group names. Nothing here ties a setting to a task or enforces a
 * limit that a description mentions.
 */
namespace Quaberia.SAAS.ShipStation
{
    internal static class Consts
    {
        internal const string SystemName = "ShipStation";

        /// <summary>
        /// Each resource path is a bare segment with no leading or trailing slash, meant to sit
        /// after BaseUrl.
        /// </summary>
        internal static class Api
        {
            /// <summary>
            /// The trailing slash matters: when System.Uri resolves a relative segment such as
            /// OrdersUrl against this base, the result keeps the path and ends in "/orders".
            /// Without the slash, the last path segment of the base would be replaced.
            /// </summary>
            internal const string BaseUrl = "https://ssapi.shipstation.com/";
            internal const string AccountsUrl = "accounts";
            internal const string CarriersUrl = "carriers";
            internal const string FulfillmentsUrl = "fulfillments";
            internal const string OrdersUrl = "orders";
            internal const string ShipmentsUrl = "shipments";
            internal const string StoresUrl = "stores";
            /// <summary>
            /// Custom format for DateTime.ToString or ParseExact: a four-digit year, then month and
            /// day, then a 24-hour clock with seconds. It has no fractional seconds and no time
            /// zone offset, so a value's offset is dropped when it is written this way.
            /// </summary>
            internal const string DateFormat = "yyyy-MM-dd HH:mm:ss";
        }

        /// <summary>
        /// The page links are built by joining the private root with a page name. Because both
        /// parts are constants, the join happens at compile time, and changing the root moves every
        /// link at once.
        /// </summary>
        internal static class HelpLink
        {
            private const string BaseUrl = "https://docs.connector.example/workflow/documentation/shipstation";
            internal const string Connection = BaseUrl + "/connection.html";
            internal const string ExportCarriers = BaseUrl + "/export-carriers.html";
            internal const string ExportFulfillments = BaseUrl + "/export-fulfillments.html";
            internal const string ExportOrders = BaseUrl + "/export-orders.html";
            internal const string ExportShipments = BaseUrl + "/export-shipments.html";
            internal const string ExportStores = BaseUrl + "/export-stores.html";
            internal const string ExportTags = BaseUrl + "/export-tags.html";
            internal const string ImportOrders = BaseUrl + "/import-orders.html";
            internal const string MarkOrdersAsShipped = BaseUrl + "/mark-orders-as-shipped.html";
        }

        /// <summary>
        /// Each setting has a label and a matching Description text, and the pairs are kept side by
        /// side. A label that is renamed without its description, or the reverse, leaves them out
        /// of step.
        /// </summary>
        internal static class Setting
        {
            internal const string CustomDateRangeSettings = "Custom Date Range";
            internal const string CustomDateRangeSettingsDescription = "Provide a custom date range to filter orders by. Overrides the 'Export Settings' if provided.";
            internal const string DateField = "Date Field";
            internal const string DateFieldDescription = "Select the date field you want to filter on.";
            internal const string ExportFulfillments = "Export Fulfillments";
            internal const string ExportFulfillmentsDescription = "Set to true to include fulfillment information in the export.";
            internal const string ExportInactiveStores = "Export Inactive Stores";
            internal const string ExportInactiveStoresDescription = "Set to true to include inactive stores in the export.";
            internal const string ExportOrder = "Export Order";
            internal const string ExportOrderDescription = "Set to true to include the order in the export.";
            internal const string ExportServices = "Export Services";
            internal const string ExportServicesDescription = "Set to true to include the services provided by each carrier in the export.";
            internal const string ExportSettings = "Export Settings";
            internal const string ExportSettingsDescription = "Used to determine whether new, modified or all records will be exported.";
            internal const string ExportShipmentItems = "Export Shipment Items";
            internal const string ExportShipmentItemsDescription = "Set to true to include shipment items in the export.";
            internal const string ExportShipments = "Export Shipments";
            internal const string ExportShipmentsDescription = "Set to true to include shipment information in the export.";
            internal const string ExportStore = "Export Store";
            internal const string ExportStoreDescription = "Set to true to include the store information in the export.";
            internal const string ExportTags = "Export Tags";
            internal const string ExportTagsDescription = "Set to true to include detailed order tag information in the export.";
            internal const string FailFile = "Fail File";
            internal const string FailFileDescription = "The XML file to output records that failed to import to.";
            internal const string FromDate = "From Date";
            /// <summary>
            /// FromDate and ToDate describe bounds only in words. Whether an edge date is included
            /// is not decided here.
            /// </summary>
            internal const string FromDateDescription = "Only orders after this date will be exported.";
            internal const string InputFile = "Input File";
            internal const string InputFileDescription = "The XML file containing the records to import into ShipStation.";
            internal const string OrderIds = "Order IDs";
            /// <summary>
            /// The override order stated in this text is only wording. No code in this class
            /// carries it out.
            /// </summary>
            internal const string OrderIdsDescription = "Enter a list of order IDs (comma separated) to export data relating to specific orders. This will override the Export Settings and Custom Date Range.";
            internal const string OrderNumbers = "Order Numbers";
            internal const string OrderNumbersDescription = "Enter a list of order numbers (comma separated) to export data relating to specific orders. This will override the Export Settings and Custom Date Range.";
            internal const string OrderStatus = "Order Status";
            internal const string OrderStatusDescription = "Select an order status if you only want to return orders that are at a particular status.";
            internal const string OutputFile = "Output File";
            internal const string OutputFileDescription = "The file to export the records to.";
            internal const string PageSize = "Page Size";
            /// <summary>
            /// The stated maximum of 500 is descriptive text and is not checked in this class.
            /// </summary>
            internal const string PageSizeDescription = "The number of records to fetch per page. Max 500.";
            internal const string ShipStationConnection = "ShipStation Connection";
            internal const string ShipStationConnectionDescription = "Select the ShipStation connection to use.";
            internal const string StoreId = "Store ID";
            internal const string StoreIdDescription = "Select a store ID if you only want to return orders from a particular store.";
            internal const string SuccessFile = "Success File";
            internal const string SuccessFileDescription = "The XML file to output successfully imported records to.";
            internal const string ToDate = "To Date";
            internal const string ToDateDescription = "Only orders before this date will be exported.";
        }

        /// <summary>
        /// Inside Consts, the simple name Task resolves to this nested class before
        /// System.Threading.Tasks.Task. Code within Consts that needs the threading type has to
        /// qualify it. Several names here repeat Setting labels word for word, such as Export
        /// Fulfillments and Export Tags.
        /// </summary>
        internal static class Task
        {
            internal const string ExportCarriers = "Export Carriers";
            internal const string ExportFulfillments = "Export Fulfillments";
            internal const string ExportOrders = "Export Orders";
            internal const string ExportShipments = "Export Shipments";
            internal const string ExportStores = "Export Stores";
            internal const string ExportTags = "Export Tags";
            internal const string ImportOrders = "Import Orders";
            internal const string MarkOrdersAsShipped = "Mark Orders As Shipped";
        }
    }
}
