/*
 * Defines the sales-invoice export workflow task, with a default name and XML output file, and
 * runs it by handing its settings to a separate runtime object.
 */
using System.Xml.Serialization;
using Interop.PeachwServer;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using Quaberia.ERP.Sage50USV2023_0.Objects.COM;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
	[Task("Export Sales Invoices", "Workflow")]
	[HelpLinkAttribute("sage-50-us/export-sales-invoices.html")]
	public class ExportSalesInvoices : BaseExportSalesDocument
	{
		public ExportSalesInvoices()
		{
			Name = "Export Sales Invoices";
			OutputFile.Value = "sage_50_us_export_sales_invoices.xml";
		}

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			// A new runtime is built for each run from the task's current settings, including its
			// modified-since timestamp.
			var runtime = new ExportSalesInvoicesRuntime
			{
				OutputFile = OutputFile,
				ExportType = ExportType,
				Filters = Filters,
				DateTimeModified = DateTimeModified
			};

			return runtime.Run(this, progress, log, input);
		}
	}
}
