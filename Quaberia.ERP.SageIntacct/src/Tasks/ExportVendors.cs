/*
 * Configures the vendor export workflow task for the VENDOR object with the VENDORS root, keyed by
 * VENDORID. CreatedDateFieldName is not overridden, so the base class value applies.
 */
using System;
using System.Threading.Tasks;
using Quaberia.Core.Attributes;

namespace Quaberia.ERP.SageIntacct.Tasks
{
	[Task("Export Vendors", "Workflow")]
	[HelpLink("sage-intacct/export-vendors.html")]
	public class ExportVendors : SageIntacctBaseExportTask
	{
		public ExportVendors()
			: base("vendors")
		{
			Name = "Export Vendors";
		}

		protected override string FriendlyTypeName => "VENDOR".ToLower();
		protected override string IdFieldName => "VENDORID";
		protected override string TruthRecordTypeName => "Quaberia.ERP.SageIntacct.VENDOR";
		public override string ObjectName => "VENDOR";
		protected override string Root => "VENDORS";
	}
}
