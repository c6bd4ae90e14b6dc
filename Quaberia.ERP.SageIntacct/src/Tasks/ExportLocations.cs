/*
 * Configures the location export workflow task for the LOCATION object with the LOCATIONS root,
 * keyed by LOCATIONID. CreatedDateFieldName is not overridden, so the base class value applies.
 */
using System;
using System.Threading.Tasks;
using Quaberia.Core.Attributes;

namespace Quaberia.ERP.SageIntacct.Tasks
{
	[Task("Export Locations", "Workflow")]
	[HelpLink("sage-intacct/export-locations.html")]
	public class ExportLocations : SageIntacctBaseExportTask
	{
		public ExportLocations()
			: base("locations")
		{
			Name = "Export Locations";
		}

		protected override string FriendlyTypeName => "LOCATION".ToLower();
		protected override string IdFieldName => "LOCATIONID";
		protected override string TruthRecordTypeName => "Quaberia.ERP.SageIntacct.LOCATION";
		public override string ObjectName => "LOCATION";
		protected override string Root => "LOCATIONS";
	}
}
