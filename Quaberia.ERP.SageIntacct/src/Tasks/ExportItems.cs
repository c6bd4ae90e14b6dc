/*
 * Configures the item export workflow task for the ITEM object with the ITEMS root, keyed by
 * ITEMID. CreatedDateFieldName is not overridden, so the base class value applies.
 */
using System;
using System.Threading.Tasks;
using Quaberia.Core.Attributes;

namespace Quaberia.ERP.SageIntacct.Tasks
{
	[Task("Export Items", "Workflow")]
	[HelpLink("sage-intacct/export-items.html")]
	public class ExportItems : SageIntacctBaseExportTask
	{
		public ExportItems()
            : base("items")
		{
			Name = "Export Items";
		}

        protected override string IdFieldName => "ITEMID";
        protected override string TruthRecordTypeName => "Quaberia.ERP.SageIntacct.ITEM";
        protected override string FriendlyTypeName => "ITEM".ToLower();
        public override string ObjectName => "ITEM";
        protected override string Root => "ITEMS";
    }
}
