/*
 * Configures the customer export workflow task for the CUSTOMER object, keyed by CUSTOMERID.
 * Per-record processing runs the same NAME check on each of the three nested contact blocks the
 * record contains: DISPLAYCONTACT, BILLTO and SHIPTO.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Quaberia.Core.Attributes;
using Quaberia.ERP.SageIntacct.Extensions;

namespace Quaberia.ERP.SageIntacct.Tasks
{
	[Task("Export Customers", "Workflow")]
	[HelpLink("sage-intacct/export-customers.html")]
	public class ExportCustomers : SageIntacctBaseExportTask
	{
		public ExportCustomers()
			: base("customers")
		{
			Name = "Export Customers";
		}


		protected override string FriendlyTypeName => "CUSTOMER".ToLower();
		protected override string IdFieldName => "CUSTOMERID";
		protected override string TruthRecordTypeName => "Quaberia.ERP.SageIntacct.CUSTOMER";

		public override string ObjectName => "CUSTOMER";
		protected override string Root => "CUSTOMERS";

		/// <summary>
		/// Each block is checked on its own, using that block's CONTACTNAME. For example, a record
		/// with only BILLTO present gets exactly one CheckElement call.
		/// </summary>
		protected override void ProcessRecord(XElement record)
		{
			// Element returns null when the child is absent, so this guard skips missing contact
			// blocks instead of calling the extension on null.
			if (record.Element("DISPLAYCONTACT") != null)
			{
				record.Element("DISPLAYCONTACT").CheckElement("NAME", record.Element("DISPLAYCONTACT").GetString("CONTACTNAME"));
			}
			if (record.Element("BILLTO") != null)
			{
				record.Element("BILLTO").CheckElement("NAME", record.Element("BILLTO").GetString("CONTACTNAME"));
			}
			if (record.Element("SHIPTO") != null)
			{
				record.Element("SHIPTO").CheckElement("NAME", record.Element("SHIPTO").GetString("CONTACTNAME"));
			}
		}
	}
}
