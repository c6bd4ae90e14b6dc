/*
 * Sets up the customer export task with its name and default output file name, then on each run
 * copies its output file, export type, filters and modified date onto a new ExportCustomersRuntime
 * and returns what that runtime produces.
 */
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.ERP.Sage50US.Tasks
{
	[TaskAttribute("Export Customers", "Workflow")]
	[HelpLinkAttribute("sage-50-us/export-customers.html")]
	public class ExportCustomers : BaseExportCompany
	{
		public ExportCustomers() : base()
		{
			Name = "Export Customers";
			OutputFile.Value = "sage_50_us_export_customers.xml";
		}

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			var runtime = new ExportCustomersRuntime()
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
