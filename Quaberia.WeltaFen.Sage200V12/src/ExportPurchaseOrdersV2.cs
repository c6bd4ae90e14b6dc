using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V12
{
    /// <summary>
    /// Exports purchase orders and returns with their lines; the work is done by ExportPurchaseOrdersV2Runtime.
    /// </summary>
    [System.Serializable]
    [Task("Export Purchase Orders", "Workflow")]
    [HelpLink("sage-200/export-purchase-orders.html")]
    public class ExportPurchaseOrdersV2 : BaseSdkExportTask
    {
        public ExportPurchaseOrdersV2() : base("purchase_orders")
        {
            Name = "Export Purchase Orders";
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            return new ExportPurchaseOrdersV2Runtime().Run<ExportPurchaseOrdersV2>(this, progress, log, input);
        }
    }
}
