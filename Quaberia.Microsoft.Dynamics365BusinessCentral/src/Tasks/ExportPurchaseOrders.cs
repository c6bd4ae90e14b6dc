/*
 * Exports purchase orders with their lines always expanded and, optionally, their payment term and
 * shipment method. Expands from the purchase document base are added last.
 */
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tasks
{
    [Task("Export Purchase Orders", "Workflow")]
    [HelpLink("https://docs.example/workflow/documentation/dynamics-365-business-central/export-purchase-orders.html")]
    public class ExportPurchaseOrders : BasePurchaseDocumentExport<PurchaseOrder, PurchaseOrderLine>
    {
        /// <summary>
        /// Each switch maps to one expand, "paymentTerm" or "shipmentMethod", and has no effect on
        /// record processing.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export Payment Terms")]
        [Description("Set to true to include payment terms in the export")]
        public bool ExportPaymentTerms { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Shipment Methods")]
        [Description("Set to true to include shipment methods in the export")]
        public bool ExportShipmentMethods { get; set; }

        public ExportPurchaseOrders() : base("purchase_orders")
        {
            Name = "Export Purchase Orders";
            ExportPaymentTerms = false;
            ExportShipmentMethods = false;
        }

        protected override IGettableApi<PurchaseOrder> GetApi()
        {
            return Client.PurchaseOrders;
        }

        /// <summary>
        /// Order lines are always requested. The base call comes last so its expands are appended
        /// after these.
        /// </summary>
        protected override void AddParameters(ODataParameters parameters)
        {
            parameters.Expand.Add("purchaseOrderLines");

            if (ExportPaymentTerms)
                parameters.Expand.Add("paymentTerm");

            if (ExportShipmentMethods)
                parameters.Expand.Add("shipmentMethod");

            base.AddParameters(parameters);
        }
    }
}
