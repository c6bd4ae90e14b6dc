/*
 * Sets up the vendor export task with its name and default output file, and runs it by copying
 * output file, export type, filters and modified date into a new ExportVendorsRuntime and
 * returning its result.
 */
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.ERP.Sage50US.Tasks
{
	[TaskAttribute("Export Vendors", "Workflow")]
	[HelpLinkAttribute("sage-50-us/export-vendors.html")]
	public class ExportVendors : BaseExportCompany
	{
		public ExportVendors() : base()
		{
			Name = "Export Vendors";
			OutputFile.Value = "sage_50_us_export_vendors.xml";
		}

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			var runtime = new ExportVendorsRuntime()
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
