/*
 * Configures the allocation export workflow task by giving the base export task the ALLOCATION
 * object, the ALLOCATIONS root and RECORDNO as the ID field. CreatedDateFieldName is not
 * overridden, so the base class value applies.
 */
using System;
using System.Threading.Tasks;
using Quaberia.Core.Attributes;

namespace Quaberia.ERP.SageIntacct.Tasks
{
	[Task("Export Allocations", "Workflow")]
	[HelpLink("sage-intacct/export-allocations.html")]
	public class ExportAllocations : SageIntacctBaseExportTask
	{
		public ExportAllocations()
			: base("allocations")
		{
			Name = "Export Allocations";
		}

		/// <summary>
		/// ToLower turns "ALLOCATION" into "allocation" for the display name.
		/// </summary>
		protected override string FriendlyTypeName => "ALLOCATION".ToLower();
		protected override string IdFieldName => "RECORDNO";
		protected override string TruthRecordTypeName => "Quaberia.ERP.SageIntacct.ALLOCATION";
		public override string ObjectName => "ALLOCATION";
		protected override string Root => "ALLOCATIONS";
	}
}
