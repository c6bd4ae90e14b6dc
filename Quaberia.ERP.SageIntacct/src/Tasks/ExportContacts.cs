/*
 * Configures the contact export workflow task for the CONTACT object with the CONTACTS root, keyed
 * by CONTACTNAME rather than a record number. Each record is then passed through a NAME check.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Quaberia.Core.Attributes;
using Quaberia.ERP.SageIntacct.Extensions;

namespace Quaberia.ERP.SageIntacct.Tasks
{
	[Task("Export Contacts", "Workflow")]
	[HelpLink("sage-intacct/export-contacts.html")]
	public class ExportContacts : SageIntacctBaseExportTask
	{
		public ExportContacts()
			: base("contacts")
		{
			Name = "Export Contacts";
		}


		protected override string FriendlyTypeName => "CONTACT".ToLower();
		protected override string IdFieldName => "CONTACTNAME";
		protected override string TruthRecordTypeName => "Quaberia.ERP.SageIntacct.CONTACT";

		public override string ObjectName => "CONTACT";
		protected override string Root => "CONTACTS";
		/// <summary>
		/// Passes NAME together with the record's own CONTACTNAME value to CheckElement, so the
		/// check compares a record against itself and needs no other lookups.
		/// </summary>
		protected override void ProcessRecord(XElement record)
		{
			record.CheckElement("NAME", record.GetString("CONTACTNAME"));
		}
	}
}
