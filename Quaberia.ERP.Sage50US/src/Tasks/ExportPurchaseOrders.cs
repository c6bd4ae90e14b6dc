/*
 * Defines the purchase order export task. The constructor sets its name and default XML output
 * file, and each run builds a new ExportPurchaseOrdersRuntime from the task's current output file,
 * export type, filters and modified date, then returns that runtime's result.
 */
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.ERP.Sage50US.Tasks
{
	[TaskAttribute("Export Purchase Orders", "Workflow")]
	[HelpLinkAttribute("sage-50-us/export-purchase-orders.html")]
	public class ExportPurchaseOrders : BaseExportPurchaseDocument
	{
		public ExportPurchaseOrders() : base()
		{
			Name = "Export Purchase Orders";
			OutputFile.Value = "sage_50_us_export_purchase_orders.xml";
		}

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			var runtime = new ExportPurchaseOrdersRuntime()
			{
				OutputFile = this.OutputFile,
				ExportType = this.ExportType,
				Filters = this.Filters,
				DateTimeModified = this.DateTimeModified
			};

			return runtime.Run(this, progress, log, input);
		}
	}
}
