/*
 * Configures the AR invoice export workflow task for the ARINVOICE object, keyed by RECORDNO with
 * AUWHENCREATED as the created-date field. Each record's BILLTO and SHIPTO contact blocks, when
 * present, get a NAME check against their own CONTACTNAME.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Quaberia.Core.Attributes;
using Quaberia.ERP.SageIntacct.Extensions;

namespace Quaberia.ERP.SageIntacct.Tasks
{
	[Task("Export Invoices", "Workflow")]
	[HelpLink("sage-intacct/export-invoices.html")]
	public class ExportInvoices : SageIntacctBaseExportTask
	{
		public ExportInvoices()
            : base("invoices")
		{
            Name = "Export Invoices";
		}

        protected override string CreatedDateFieldName => "AUWHENCREATED";
        protected override string IdFieldName => "RECORDNO";
        protected override string TruthRecordTypeName => "Quaberia.ERP.SageIntacct.ARINVOICE";
        protected override string FriendlyTypeName => "ARINVOICE".ToLower();
        public override string ObjectName => "ARINVOICE";
        protected override string Root => "ARINVOICES";
		/// <summary>
		/// The two blocks are independent, so an invoice with neither BILLTO nor SHIPTO passes
		/// through unchanged. Unlike customers, there is no DISPLAYCONTACT block to check here.
		/// </summary>
		protected override void ProcessRecord(XElement record)
		{
			// Element yields null for a missing child; the guard keeps CheckElement from being
			// called on a null block.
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
