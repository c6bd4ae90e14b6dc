/*
 * Configures the contact import workflow task, which plugs ContactHelper into the base import
 * task's hooks. ContactHelper supplies the friendly identifier, pre-validation, preparation of the
 * queue item's XML, and the create and update functions. Records are keyed by CONTACTNAME, and
 * PRINTAS is the field used for find queries.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Intacct.SDK.Functions;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.ERP.SageIntacct.Extensions;
using Quaberia.ERP.SageIntacct.Helpers;
using Quaberia.ERP.SageIntacct.Model.Import;

namespace Quaberia.ERP.SageIntacct.Tasks
{
	[Task("Import Contacts", "Workflow")]
	[HelpLink("sage-intacct/import-contacts.html")]
	public class ImportContacts : SageIntacctBaseImportTask
	{
		public ImportContacts()
			: base("contacts")
		{
			Name = "Import Contacts";
		}

		/// <summary>
		/// PRINTAS differs from the ID field CONTACTNAME; lookups match on this field rather than
		/// on the key.
		/// </summary>
		protected override string FindQueryFilterFieldName => "PRINTAS";
		protected override string IdFieldName => "CONTACTNAME";
		public override string ObjectName => "CONTACT";
		protected override string Root => "CONTACTS";
		protected override string Row => "CONTACT";
		protected override string TruthRecordTypeName => "Quaberia.ERP.SageIntacct.CONTACT";

		/// <summary>
		/// Builds the display identifier for a contact row.
		/// </summary>
		protected override string GetFriendlyIdentifier(QuaberiaSageIntacctImportItem importItem) => ContactHelper.GetFriendlyIdentifier(importItem);
		/// <summary>
		/// The ref parameter is passed on by value; the helper cannot replace the caller's item,
		/// and only its (valid, errors) tuple is returned.
		/// </summary>
		protected override (bool, List<QuaberiaSageIntacctImportItemError>) PreValidate(ref QuaberiaSageIntacctImportItem importItem) => ContactHelper.PreValidate(importItem);
		/// <summary>
		/// Only prepares the item's XML through ContactHelper and adds no errors to the queue item,
		/// unlike the customer import.
		/// </summary>
		protected override void ValidateAndPrepareImportQueueItem(QuaberiaSageIntacctQueueItem importQueueItem)
		{
			ContactHelper.PrepareForImport(importQueueItem.ImportItem.Xml);
		}

		/// <summary>
		/// Builds a create function from the item's XML. The choice between create and update is
		/// made outside this class.
		/// </summary>
		protected override Intacct.SDK.Functions.IFunction GenerateImportItemCreateFunction(QuaberiaSageIntacctImportItem importItem)
		{
			return ContactHelper.GenerateCreateFunction(importItem.Xml);
		}

		protected override Intacct.SDK.Functions.IFunction GenerateImportItemUpdateFunction(QuaberiaSageIntacctImportItem importItem)
		{
			return ContactHelper.GenerateUpdateFunction(importItem.Xml);
		}
	}
}
