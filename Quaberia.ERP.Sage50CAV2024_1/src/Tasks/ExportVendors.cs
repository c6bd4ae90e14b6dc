/*
 * Registers the Export Vendors workflow task, which hands its output file, export settings,
 * filters and page size to an ExportVendorsRuntime and returns what that runtime's Run produces.
 */
using System;
using System.Threading.Tasks;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.ERP.Sage50CAV2024_1.Tasks
{
    [Task("Export Vendors", "Workflow")]
    [HelpLink("sage-50-caexport-vendors.html")]
	public class ExportVendors : BaseExportTask<Model.Vendor>
	{
		public ExportVendors()
			: base("vendors")
		{
			Name = "Export Vendors";
		}

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			var taskRuntime = new ExportVendorsRuntime();

			taskRuntime.OutputFile = OutputFile;
			taskRuntime.ExportSettings = ExportSettings;
			taskRuntime.Filters = Filters;
			taskRuntime.PageSize = PageSize;

			// This task is passed to Run as its parent.
			return taskRuntime.Run<ExportVendors>(this, progress, log, input);
		}
	}
}
