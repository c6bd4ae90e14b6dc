/*
 * Configures the warehouse export workflow task for the WAREHOUSE object with the WAREHOUSES root,
 * keyed by WAREHOUSEID. CreatedDateFieldName is not overridden, so the base class value applies.
 */
using System;
using System.Threading.Tasks;
using Quaberia.Core.Attributes;

namespace Quaberia.ERP.SageIntacct.Tasks
{
	[Task("Export Warehouses", "Workflow")]
	[HelpLink("sage-intacct/export-warehouses.html")]
	public class ExportWarehouses : SageIntacctBaseExportTask
	{
		public ExportWarehouses()
			: base("warehouses")
		{
			Name = "Export Warehouses";
		}

		protected override string FriendlyTypeName => "WAREHOUSE".ToLower();
		protected override string IdFieldName => "WAREHOUSEID";
		protected override string TruthRecordTypeName => "Quaberia.ERP.SageIntacct.WAREHOUSE";
		public override string ObjectName => "WAREHOUSE";
		protected override string Root => "WAREHOUSES";
	}
}
