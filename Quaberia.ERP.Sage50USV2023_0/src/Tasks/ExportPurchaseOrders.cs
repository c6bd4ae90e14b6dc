/*
 * Registers the purchase order export as a workflow task named "Export Purchase Orders" with a
 * default output file name. RunInternal copies the output file, export type, filters and
 * modified-date settings onto a fresh ExportPurchaseOrdersRuntime. It runs that runtime with this
 * task as parent, passes progress, log and input through, and returns its result.
 */
using System;
using System.CodeDom;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using Quaberia.ERP.Sage50USV2023_0.Extensions;
using Quaberia.Core.Attributes;
using Quaberia.ERP.Sage50USV2023_0;
using Sage.Peachtree.API;
using Quaberia.ERP.Sage50USV2023_0.Lookups;
using Quaberia.ERP.Sage50USV2023_0.Tasks;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    [Task("Export Purchase Orders", "Workflow")]
    [HelpLink("sage-50-us/export-purchase-orders.html")]
    public class ExportPurchaseOrders : BaseExportPurchaseDocument
    {
        public ExportPurchaseOrders()
        {
            this.Name = "Export Purchase Orders";
            this.OutputFile.Value = "sage_50_us_export_purchase_orders.xml";
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            return new ExportPurchaseOrdersRuntime()
            {
                OutputFile = this.OutputFile,
                ExportType = this.ExportType,
                Filters = this.Filters,
                DateTimeModified = this.DateTimeModified
            }.Run<ExportPurchaseOrders>(this, progress, log, input);
        }
    }
}
