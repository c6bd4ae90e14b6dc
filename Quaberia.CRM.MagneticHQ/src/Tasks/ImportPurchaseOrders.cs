/*
 * A task that imports purchase orders. It reads from the shared MagneticHQData.PurchaseOrders list
 * and supplies the singular resource name and the "PurchaseOrder" type name. Results are appended
 * to the successful or failed lists.
 */
#region using

using System.Collections.Generic;

using Quaberia.CRM.MagneticHQ.Objects;
using Quaberia.Core.Attributes;

#endregion

namespace Quaberia.CRM.MagneticHQ.Tasks {

    [Task("Import Purchase Orders", "Workflow"), HelpLink("magnetichq/import-purchase-orders.html"), System.Serializable]
    public class ImportPurchaseOrders : MagneticHQBaseImportAccounts {

        #region Constructor

        public ImportPurchaseOrders()
            : base("purchase_orders") {
            this.Name = "Import Purchase Orders";
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Uses AddRange, so results from several calls accumulate. This requires
        /// Successful.PurchaseOrders and Failed.PurchaseOrders to be non-null lists beforehand.
        /// </summary>
        protected override void AssignData(List<Order> records, bool success) {
            if (success) {
                this.Successful.PurchaseOrders.AddRange(records);
            } else {
                this.Failed.PurchaseOrders.AddRange(records);
            }
        }

        protected override List<Order> GetRecords() {
            // These are the orders gathered by the purchase order export.
            return MagneticHQData.PurchaseOrders;
        }

        protected override string Resource() {
            // Singular here, while the export side uses "purchaseOrders".
            return "purchaseOrder";
        }

        protected override string TruthType() {
            return "PurchaseOrder";
        }

        #endregion
    }

}
