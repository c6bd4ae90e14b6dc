/*
 * Configures the bill export workflow task, mapping it to the APBILL object with the APBILLS root.
 * RECORDNO is the ID field and AUWHENCREATED is the created-date field.
 */
using System;
using System.Threading.Tasks;
using Quaberia.Core.Attributes;

namespace Quaberia.ERP.SageIntacct.Tasks
{
	[Task("Export Bills", "Workflow")]
	[HelpLink("sage-intacct/export-bills.html")]
	public class ExportBills : SageIntacctBaseExportTask
	{
		public ExportBills()
            : base("bills")
		{
			Name = "Export Bills";
		}

        protected override string CreatedDateFieldName => "AUWHENCREATED";
        protected override string IdFieldName => "RECORDNO";
        protected override string TruthRecordTypeName => "Quaberia.ERP.SageIntacct.APBILL";
        /// <summary>
        /// The display name comes from the object name, so "APBILL".ToLower() gives "apbill".
        /// </summary>
        protected override string FriendlyTypeName => "APBILL".ToLower();
        public override string ObjectName => "APBILL";
        protected override string Root => "APBILLS";
    }
}
