/*
 * Configures the customer import workflow task, which imports each customer together with up to
 * three contact sub-items built from its DISPLAYCONTACT, BILLTO and SHIPTO blocks. Sub-items are
 * generated first, then pre-validated through ContactHelper, then looked up with ContactHelper's
 * find filter. The customer and its sub-items are prepared next, and each sub-item finally gets a
 * create or an update function depending on its Exists flag. The AutoCreateContacts setting is
 * passed into every contact sub-item when it is generated.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Intacct.SDK.Functions;
using Intacct.SDK.Functions.Common.NewQuery.QueryFilter;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.ERP.SageIntacct.Helpers;
using Quaberia.ERP.SageIntacct.Model.Import;

namespace Quaberia.ERP.SageIntacct.Tasks
{
	[Task("Import Customers", "Workflow")]
	[HelpLink("sage-intacct/import-customers.html")]
	public class ImportCustomers : SageIntacctBaseImportTask
	{
		/// <summary>
		/// User setting that is passed as a flag to ContactHelper.GenerateImportItem for each
		/// contact sub-item; it defaults to false.
		/// </summary>
		[Category("Import Settings")]
		[DisplayName("Auto Create Contacts")]
		[Description("Set this option to true to create a contact when one doesn't already exist.")]
		public bool AutoCreateContacts { get; set; }

		public ImportCustomers()
			: base("customers")
		{
			Name = "Import Customers";
		}

		/// <summary>
		/// Customer lookups match on NAME, while records are keyed by CUSTOMERID.
		/// </summary>
		protected override string FindQueryFilterFieldName => "NAME";
		protected override string IdFieldName => "CUSTOMERID";
		public override string ObjectName => "CUSTOMER";
		protected override string Root => "CUSTOMERS";
		protected override string Row => "CUSTOMER";
		protected override string TruthRecordTypeName => "Quaberia.ERP.SageIntacct.CUSTOMER";

		protected override string GetFriendlyIdentifier(QuaberiaSageIntacctImportItem importItem) => CustomerHelper.GetFriendlyIdentifier(importItem);
		/// <summary>
		/// The list order follows the calls below: DISPLAYCONTACT, then BILLTO, then SHIPTO. A
		/// customer with only BILLTO and SHIPTO yields two sub-items, and one with none yields an
		/// empty list.
		/// </summary>
		protected override List<QuaberiaSageIntacctImportItem> GenerateSubImports(QuaberiaSageIntacctQueueItem queueItem)
		{
			var subImports = new List<QuaberiaSageIntacctImportItem>();

			var xml = queueItem.ImportItem.Xml;

			AddContactToSubImportItems(ref subImports, xml, "DISPLAYCONTACT");
			AddContactToSubImportItems(ref subImports, xml, "BILLTO");
			AddContactToSubImportItems(ref subImports, xml, "SHIPTO");

			return subImports;
		}

		/// <summary>
		/// Adds one sub-item when the named child exists and nothing otherwise. The index defaults
		/// to 1, and none of the callers here pass another value, so every contact sub-item gets
		/// index 1. The final true argument is fixed for all of them.
		/// </summary>
		private void AddContactToSubImportItems(ref List<QuaberiaSageIntacctImportItem> subImports, XElement xml, string contactElementName, int index = 1)
		{
			var element = xml.Element(contactElementName);
			if (element != null)
			{
				subImports.Add(ContactHelper.GenerateImportItem(element, index, AutoCreateContacts, true));
			}
		}

		protected override (bool, List<QuaberiaSageIntacctImportItemError>) PreValidate(ref QuaberiaSageIntacctImportItem importItem) => CustomerHelper.PreValidate(importItem);

		/// <summary>
		/// Only sub-items with ShouldImport set are validated, and the errors of every failing one
		/// are collected. An empty list, or one with nothing to import, returns (true, empty).
		/// </summary>
		protected override (bool, List<QuaberiaSageIntacctImportItemError>) PreValidateSubImportItems(ref QuaberiaSageIntacctQueueItem queueItem)
		{
			var errors = new List<QuaberiaSageIntacctImportItemError>();

			foreach (var subItem in queueItem.SubImportItems.Where(sii => sii.ShouldImport))
			{
				var subValidation = ContactHelper.PreValidate(subItem);

				if (!subValidation.Item1)
				{
					errors.AddRange(subValidation.Item2);
				}
			}

			return (errors.Count == 0, errors);
		}

		protected override IFilter GenerateFindQueryFilter(QuaberiaSageIntacctImportItem importItem) => CustomerHelper.GenerateFindQueryFilter(importItem);
		/// <summary>
		/// Every sub-item is checked, including those with ShouldImport false, using
		/// ContactHelper.GenerateFindQueryFilter to build each lookup. The errors list is returned
		/// as created, so this result is (true, empty).
		/// </summary>
		protected override (bool, List<QuaberiaSageIntacctImportItemError>) SubImportItemsExist(ref QuaberiaSageIntacctQueueItem queueItem)
		{
			var errors = new List<QuaberiaSageIntacctImportItemError>();

			foreach (var item in queueItem.SubImportItems)
			{
				CheckIfRecordExistsAndUpdateImportItem(item, ContactHelper.GenerateFindQueryFilter);
			}

			return (errors.Count == 0, errors);
		}

		/// <summary>
		/// Customer validation errors are appended to the queue item but do not stop the loop, so
		/// the contact sub-items are prepared even when the customer is invalid.
		/// </summary>
		protected override void ValidateAndPrepareImportQueueItem(QuaberiaSageIntacctQueueItem importQueueItem)
		{
			var (valid, errors) = CustomerHelper.ValidateAndPrepareImportQueueItem(importQueueItem.ImportItem);
			if (!valid)
			{
				importQueueItem.Errors.AddRange(errors);
			}

			// Sub-items with ShouldImport false are skipped here, matching the filter used in
			// pre-validation.
			foreach (var subItem in importQueueItem.SubImportItems.Where(sii => sii.ShouldImport))
			{
				ContactHelper.PrepareImportQueueItem(subItem);
			}
		}

		protected override Intacct.SDK.Functions.IFunction GenerateImportItemCreateFunction(QuaberiaSageIntacctImportItem importItem)
		{
			return CustomerHelper.GenerateCreateFunction(importItem.Xml);
		}

		protected override Intacct.SDK.Functions.IFunction GenerateImportItemUpdateFunction(QuaberiaSageIntacctImportItem importItem)
		{
			return CustomerHelper.GenerateUpdateFunction(importItem.Xml);
		}

		/// <summary>
		/// Chooses per sub-item: an item whose Exists is false gets a create function, otherwise an
		/// update function. Exists must therefore be set before this call, and every sub-item
		/// receives a function whatever its ShouldImport value.
		/// </summary>
		protected override void GenerateAndSetSubImportItemFunctions(List<QuaberiaSageIntacctImportItem> subImportItems)
		{
			foreach (var subItem in subImportItems)
			{
				subItem.Function = !subItem.Exists ? ContactHelper.GenerateCreateFunction(subItem.Xml) : ContactHelper.GenerateUpdateFunction(subItem.Xml);
			}
		}
	}
}
