/*
 * Configures the AP payment export workflow task. The base export task receives "ap_payments.xml",
 * the APPAYMENT object, the APPAYMENTS root, RECORDNO as the ID field and AUWHENCREATED as the
 * created-date field.
 */
using System.Threading.Tasks;
using Quaberia.Core.Attributes;

namespace Quaberia.ERP.SageIntacct.Tasks
{
	[Task("Export AP Payments", "Workflow")]
	[HelpLink("sage-intacct/export-ap-payments.html")]
	public class ExportAPPayments : SageIntacctBaseExportTask
	{
		public ExportAPPayments()
			: base("ap_payments.xml")
		{
			Name = "Export AP Payments";
		}

		protected override string FriendlyTypeName => "AP payment";
		protected override string IdFieldName => "RECORDNO";
		protected override string TruthRecordTypeName => "Quaberia.ERP.SageIntacct.APPAYMENT";
		protected override string CreatedDateFieldName => "AUWHENCREATED";
		public override string ObjectName => "APPAYMENT";
		protected override string Root => "APPAYMENTS";
	}
}
