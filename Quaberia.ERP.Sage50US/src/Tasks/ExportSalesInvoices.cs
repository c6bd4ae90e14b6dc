/*
 * Defines the sales invoice export task: a fixed name and default output file, and a run that
 * passes the output file, export type, filters and modified date to a fresh
 * ExportSalesInvoicesRuntime and returns its result.
 */
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.ERP.Sage50US.Tasks
{

	[TaskAttribute("Export Sales Invoices", "Workflow")]
	[HelpLinkAttribute("sage-50-us/export-sales-invoices.html")]
	public class ExportSalesInvoices : BaseExportSalesDocument
	{
		public ExportSalesInvoices() : base()
		{
			Name = "Export Sales Invoices";
			OutputFile.Value = "sage_50_us_export_sales_invoices.xml";
		}

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			var runtime = new ExportSalesInvoicesRuntime()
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
