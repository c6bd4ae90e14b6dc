/*
 * Configures the AR payment export workflow task. The base export task receives "ar_payments.xml",
 * the ARPAYMENT object, the ARPAYMENTS root, RECORDNO as the ID field and AUWHENCREATED as the
 * created-date field; no per-record handling is added.
 */
using System.Threading.Tasks;
using Quaberia.Core.Attributes;

namespace Quaberia.ERP.SageIntacct.Tasks
{
	[Task("Export AR Payments", "Workflow")]
	[HelpLink("sage-intacct/export-ar-payments.html")]
	public class ExportARPayments : SageIntacctBaseExportTask
	{
		public ExportARPayments()
			: base("ar_payments.xml")
		{
			Name = "Export AR Payments";
		}

        protected override string CreatedDateFieldName => "AUWHENCREATED";
        protected override string IdFieldName => "RECORDNO";
        protected override string TruthRecordTypeName => "Quaberia.ERP.SageIntacct.ARPAYMENT";
        protected override string FriendlyTypeName => "AR payment";
        public override string ObjectName => "ARPAYMENT";
        protected override string Root => "ARPAYMENTS";
    }
}
