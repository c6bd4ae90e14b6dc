/*
 * Defines the sales order export task: a fixed name and default output file, plus a run that hands
 * the output file, export type, filters and modified date to a new ExportSalesOrdersRuntime and
 * returns its result.
 */
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.ERP.Sage50US.Tasks
{
	[TaskAttribute("Export Sales Orders", "Workflow")]
	[HelpLinkAttribute("sage-50-us/export-sales-orders.html")]
	public class ExportSalesOrders : BaseExportSalesDocument
	{
		public ExportSalesOrders() : base()
		{
			Name = "Export Sales Orders";
			OutputFile.Value = "sage_50_us_export_sales_orders.xml";
		}

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			var runtime = new ExportSalesOrdersRuntime()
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
