/*
 * A task that exports purchase orders with a chosen status. It passes "purchase_orders" to
 * MagneticHQBaseExportAccounts and supplies the resource name and status text the base class asks
 * for. Fetched orders are appended to the shared MagneticHQData.PurchaseOrders list.
 */
#region using

using System.Collections.Generic;
using System.ComponentModel;

using Quaberia.CRM.MagneticHQ.Enums;
using Quaberia.CRM.MagneticHQ.Objects;
using Quaberia.Core.Attributes;

#endregion

namespace Quaberia.CRM.MagneticHQ.Tasks {

    [Task("Export Purchase Orders", "Workflow"), HelpLink("magnetichq/export-purchase-orders.html"), System.Serializable]
    public class ExportPurchaseOrders : MagneticHQBaseExportAccounts {

        #region Public Properties

        [Category("Export Settings"), DisplayName("Status"), Description("Export records of this status")]
        public PurchaseOrderStatusEnum ExportStatus { get; set; }

        #endregion

        #region Constructor

        public ExportPurchaseOrders()
            : base("purchase_orders") {
            this.Name = "Export Purchase Orders";
            // Without a user choice, only INVOICED purchase orders are exported.
            this.ExportStatus = PurchaseOrderStatusEnum.INVOICED;
        }

        #endregion

        #region Overridden Methods

        protected override void AssignData(List<Order> records) {
            MagneticHQData.PurchaseOrders.AddRange(records);
            // Total becomes the running count of all purchase orders added so far, not just this
            // batch.
            MagneticHQData.Total = MagneticHQData.PurchaseOrders.Count;
        }

        protected override string Resource() {
            // This plural camel-case name differs from the constructor's "purchase_orders" and
            // from the import's singular "purchaseOrder".
            return "purchaseOrders";
        }

        protected override string StatusValue() {
            // Uses the enum member name, so the default sends the text "INVOICED".
            return this.ExportStatus.ToString();
        }

        #endregion

    }

}
