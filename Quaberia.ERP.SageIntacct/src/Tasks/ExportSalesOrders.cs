/*
 * Configures the sales order export workflow task for the SODOCUMENT object, keyed by DOCID with
 * AUWHENCREATED as the created-date field. Each record's BILLTO and SHIPTO contact blocks, when
 * present, get a NAME check against their own CONTACTNAME.
 */
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Quaberia.Core.Attributes;
using Quaberia.ERP.SageIntacct.Extensions;

namespace Quaberia.ERP.SageIntacct.Tasks
{
	[Task("Export Sales Orders", "Workflow")]
	[HelpLink("sage-intacct/export-sales-orders.html")]
	public class ExportSalesOrders : SageIntacctBaseExportTask
	{
		public ExportSalesOrders()
            : base("sales_orders")
		{
			Name = "Export Sales Orders";
		}


        protected override string CreatedDateFieldName => "AUWHENCREATED";
        protected override string FriendlyTypeName => "sales order";
        protected override string IdFieldName => "DOCID";
        protected override string TruthRecordTypeName => "Quaberia.ERP.SageIntacct.SODOCUMENT";
        public override string ObjectName => "SODOCUMENT";
        protected override string Root => "SODOCUMENTS";
		/// <summary>
		/// Each block uses its own CONTACTNAME value. A missing block makes Element return null,
		/// and the guard skips it, so a record with no contact blocks is left untouched.
		/// </summary>
		protected override void ProcessRecord(XElement record)
		{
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
