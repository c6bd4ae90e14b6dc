/*
 * Holds the fixed strings the connector shares: its display name, one address root per named
 * region, file-name templates and data-type keys, relative help-page paths, and the labels and
 * descriptions shown for settings and tasks. Every value is a compile-time const in a nested
 * internal static class, so it is inlined wherever it is read and there is no state or call order
 * to manage.
 */
namespace Quaberia.Ecommerce.AmazonVendorCentralV2
{
    internal static class Consts
    {
        internal const string SystemName = "Amazon Vendor Central";

        /// <summary>
        /// Three address roots, one per region prefix Eu, Na and Fe; each is a scheme and host with
        /// no trailing slash or path.
        /// </summary>
        internal static class Api
        {
            internal const string EuOAuthUrl = "https://vendorcentral.amazon.co.uk";
            internal const string NaOAuthUrl = "https://vendorcentral.amazon.com";
            internal const string FeOAuthUrl = "https://vendorcentral.amazon.com.au";
        }

        /// <summary>
        /// File-name templates, data-type keys and the fixed transaction file name.
        /// </summary>
        internal static class Default
        {
            /// <summary>
            /// Composite format string with one placeholder: string.Format(OutputFileFormat, "7")
            /// gives amazon_vendor_central_export_7.xml, and a format call with no argument throws
            /// FormatException.
            /// </summary>
            internal const string OutputFileFormat = "amazon_vendor_central_export_{0}.xml";
            /// <summary>
            /// The success and fail templates differ only by their suffix, so one {0} value yields
            /// a matching pair of names, such as amazon_vendor_central_import_7_success.xml and
            /// amazon_vendor_central_import_7_fail.xml.
            /// </summary>
            internal const string SuccessFileFormat = "amazon_vendor_central_import_{0}_success.xml";
            internal const string FailFileFormat = "amazon_vendor_central_import_{0}_fail.xml";
            /// <summary>
            /// Data-type keys are lower-case snake_case; the direct fulfilment keys share the
            /// direct_fulfilment_ prefix and the rest share retail_procurement_, so the two
            /// families can be told apart by prefix.
            /// </summary>
            internal const string DirectFulfilmentOrdersDataType = "direct_fulfilment_orders";
            internal const string DirectFulfilmentOrderAcknowledgementsDataType = "direct_fulfilment_order_acknowledgements";
            internal const string DirectFulfilmentOrderScenarioRequestsDataType = "direct_fulfilment_order_scenario_requests";
            internal const string DirectFulfilmenPackingSlipsDataType = "direct_fulfilment_packing_slips";
            internal const string DirectFulfilmentShippingLabelsDataType = "direct_fulfilment_shipping_labels";
            internal const string DirectFulfilmentShippingLabelRequestsDataType = "direct_fulfilment_shipping_label_requests";
            internal const string DirectFulfilmentShipmentConfirmationsDataType = "direct_fulfilment_shipment_confirmations";
            internal const string InvoicesDataType = "retail_procurement_invoices";
            internal const string PurchaseOrdersDataType = "retail_procurement_orders";
            internal const string PurchaseOrderAcknowledgementsDataType = "retail_procurement_order_acknowledgements";
            internal const string ShipmentConfirmationsDataType = "retail_procurement_shipment_confirmations";
            /// <summary>
            /// Unlike the templates above it has no placeholder, so every use resolves to the same
            /// file name.
            /// </summary>
            internal const string TransactionInfoFile = "transactions.xml";
        }

        /// <summary>
        /// Every entry after BaseUrl starts with the BaseUrl value followed by a page name ending
        /// in .html, so joining any of them to one root gives a full page address.
        /// </summary>
        internal static class HelpLink
        {
            internal const string BaseUrl = "amazon-vendor-central-v2/";
            internal const string Connection = "amazon-vendor-central-v2/connection.html";
            internal const string ExportDirectFulfilmentOrders = "amazon-vendor-central-v2/export-direct-fulfilment-orders.html";
            internal const string ExportDirectFulfilmentPackingSlips = "amazon-vendor-central-v2/export-direct-fulfilment-packing-slips.html";
            internal const string ExportDirectFulfilmentShippingLabels = "amazon-vendor-central-v2/export-direct-fulfilment-shipping-labels.html";
            internal const string ImportDirectFulfilmentOrderAcknowledgements = "amazon-vendor-central-v2/import-direct-fulfilment-order-acknowledgements.html";
            internal const string ImportDirectFulfilmentShippingLabelRequests = "amazon-vendor-central-v2/import-direct-fulfilment-shipping-label-requests.html";
            internal const string ImportDirectFulfilmentShipmentConfirmations = "amazon-vendor-central-v2/import-direct-fulfilment-shipment-confirmations.html";
            internal const string ExportPurchaseOrders = "amazon-vendor-central-v2/export-purchase-orders.html";
            internal const string ImportInvoices = "amazon-vendor-central-v2/import-invoices.html";
            internal const string ImportPurchaseOrderAcknowledgements = "amazon-vendor-central-v2/import-purchase-order-acknowledgements.html";
            internal const string ImportShipmentConfirmations = "amazon-vendor-central-v2/import-shipment-confirmations.html";
        }


        /// <summary>
        /// Each setting is a label paired with a Description constant of the same prefix; rename
        /// both together so the pair stays matched.
        /// </summary>
        internal static class Setting
        {
            internal const string AmazonRegion = "Amazon Region";
            internal const string AmazonRegionDescription = "Select the region you want to send data to or receive data from";
            internal const string Connection = "Amazon Vendor Central Connection";
            internal const string ConnectionDescription = "The connection details for Amazon Vendor Central";
            internal const string CreatedSince = "Created Since";
            internal const string CreatedSinceDescription = "The rolling date to export records created since";
            internal const string ExportSettings = "Export Settings";
            internal const string ExportSettingsDescription = "Used to determine whether new, modified or all records will be exported";
            internal const string OrderingVendorCode = "Ordering Vendor Code";
            /// <summary>
            /// The blank-means-all rule here is only user-facing text; this constant does not apply
            /// it.
            /// </summary>
            internal const string OrderingVendorCodeDescription = "Filter purchase orders for a specific ordering vendor code. This should be same as the value seen in the SellingParty/PartyId element in the output file. If left blank, the task will return purchase orders for all vendor codes that exist in the vendor group used to authorise the connection to Amazon.";
            internal const string OrderStatus = "Order Status";
            internal const string OrderStatusDescription = "Filter orders based on status. Valid values: 'New', 'Shipped', 'Accepted', 'Cancelled'. If left blank, the task will return purchase orders of any state.";
            internal const string ShipFromParty = "Ship From Party";
            internal const string ShipFromPartyDescription = "Filter the export based on the vendor warehouse identifier for the fulfillment warehouse. If left blank, the task will return data for all warehouses.";
            internal const string PageSize = "Page Size";
            /// <summary>
            /// The 1 to 100 range is text shown to the user; nothing in this class checks it.
            /// </summary>
            internal const string PageSizeDescription = "The maximum number of records to fetch per call to the Amazon Vendor Central API. Must be between 1 and 100.";
            internal const string PurchaseOrderNumbers = "Purchase Order Numbers";
            internal const string PurchaseOrderNumbersDescription = "Specify a list of purchase order numbers to filter the export to specific purchase orders. This setting will override all other export settings.";
            internal const string PurchaseOrderState = "Purchase Order State";
            internal const string PurchaseOrderStateDescription = "Filter purchase orders based on the purchase order state. Valid values: 'New', 'Acknowledged', 'Closed'. If left blank, the task will return purchase orders of any state.";
        }

        /// <summary>
        /// Display names for tasks; the retail procurement entries read differently from their
        /// member names (ExportPurchaseOrders shows Export Retail Procurement Orders), so search by
        /// member name rather than by shown text.
        /// </summary>
        internal static class Task
        {
            internal const string ExportDirectFulfilmentOrders = "Export Direct Fulfilment Orders";
            internal const string ExportDirectFulfilmentPackingSlips = "Export Direct Fulfilment Packing Slips";
            internal const string ExportDirectFulfilmentShippingLabels = "Export Direct Fulfilment Shipping Labels";
            internal const string ImportDirectFulfilmentOrderAcknowledgements = "Import Direct Fulfilment Order Acknowledgements";
            internal const string ImportDirectFulfilmentOrderScenarioRequests = "Import Direct Fulfilment Order Scenario Requests";
            internal const string ImportDirectFulfilmentShippingLabelRequests = "Import Direct Fulfilment Shipping Label Requests";
            internal const string ImportDirectFulfilmentShipmentConfirmations = "Import Direct Fulfilment Shipment Confirmations";
            internal const string ExportPurchaseOrders = "Export Retail Procurement Orders";
            internal const string ImportInvoices = "Import Retail Procurement Invoices";
            internal const string ImportPurchaseOrderAcknowledgements = "Import Retail Procurement Order Acknowledgements";
            internal const string ImportShipmentConfirmations = "Import Retail Procurement Shipment Confirmations";
        }
    }
}
