/*
 * Registers the purchase order export as a workflow task. The data type "purchase_orders" sets the
 * default output file to sage_200_export_purchase_orders.xml, and RunInternal passes everything to
 * a new ExportPurchaseOrdersV2Runtime.
 */
namespace WeltaFen.Sage200V10
{
    using System;
    using Quaberia.Core.Attributes;
    using Quaberia.Core.Extensions;
    using Quaberia.Core.Interfaces;
    using Quaberia.Core.Objects;
    using Quaberia.Core.TypeConverters;
    using Quaberia.Database.SqlBuilder.Objects;

    [Serializable()]
    [Task("Export Purchase Orders", "Workflow"),
    HelpLink("sage-200/export-purchase-orders.html")]
    public class ExportPurchaseOrdersV2 : BaseSdkExportTask
    {
        #region Public Methods

        /// <summary>
        /// Class constructor
        /// </summary>
        public ExportPurchaseOrdersV2() : base("purchase_orders")
        {
            this.Name = "Export Purchase Orders";
        }

        //  Main task run method
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // The runtime is created per call, and its return value becomes the task output.
            return new ExportPurchaseOrdersV2Runtime().Run(this, progress, log, input);
        }

        #endregion
    }
}
