/*
 * Configures the purchase order export workflow task for the PODOCUMENT object, keyed by DOCID.
 * Each record's BILLTO and SHIPTO contact blocks, when present, get a NAME check against their own
 * CONTACTNAME.
 */
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Quaberia.Core.Attributes;
using Quaberia.ERP.SageIntacct.Extensions;

namespace Quaberia.ERP.SageIntacct.Tasks
{
	[Task("Export Purchase Orders", "Workflow")]
	[HelpLink("sage-intacct/export-purchase-orders.html")]
	public class ExportPurchaseOrders : SageIntacctBaseExportTask
	{
		public ExportPurchaseOrders()
            : base("purchase_orders")
		{
			Name = "Export Purchase Orders";
		}

        protected override string FriendlyTypeName => "purchase order";
        /// <summary>
        /// DOCID is the ID field here, not RECORDNO as for AP and AR records.
        /// </summary>
        protected override string IdFieldName => "DOCID";
        protected override string TruthRecordTypeName => "Quaberia.ERP.SageIntacct.PODOCUMENT";
        public override string ObjectName => "PODOCUMENT";
        protected override string Root => "PODOCUMENTS";
		/// <summary>
		/// Both blocks are optional; Element returns null for an absent one and that block is
		/// simply skipped. For example, a document with only SHIPTO gets exactly one CheckElement
		/// call.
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
