/*
 * Imports items into QuickBooks Online directly on BaseUploadTask. PreValidateData requires a Name
 * and limits Name and Sku to 100 characters. GetMatchQuery finds an existing item by Sku, or by
 * Name when there is no Sku. LookupRelatedRecords resolves account and tax code references by
 * name, and the two helpers exist only between Initialise and Deinitialise.
 */
using Intuit.Ipp.Data;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.QuickBooksOnline.Extensions;
using Quaberia.SAAS.QuickBooksOnline.Helpers;
using Quaberia.SAAS.QuickBooksOnline.Objects;

namespace Quaberia.SAAS.QuickBooksOnline.Tasks
{
	[Task("Import Items", "Workflow")]
	[HelpLink("quickbooks-online/import-items.html")]
	public class UploadItems : BaseUploadTask<Item>
	{
		private LookupHelper<Account> _accountLookupHelper;
		private LookupHelper<TaxCode> _taxCodeLookupHelper;

		public UploadItems() : base("items")
		{
			Name = "Import Items";
			PreventReprocessing = false;
		}

		protected override void Initialise()
		{
			_accountLookupHelper = new LookupHelper<Account>(Context);
			_taxCodeLookupHelper = new LookupHelper<TaxCode>(Context);
		}

		protected override void Deinitialise()
		{
			_accountLookupHelper = null;
			_taxCodeLookupHelper = null;
		}

		protected override ValidationResult PreValidateData(Item record)
		{
			return base.PreValidateData(record)
			 + record.Name.CheckNotEmpty("Name")
			 + record.Name.CheckLength("Name", 100)
			 + record.Sku.CheckLength("Sku", 100);
		}

		protected override string GetMatchQuery(Item record)
		{
			// A Sku takes priority over Name. MAXRESULTS 2 returns at most two rows, which is
			// enough to tell a single match from several.
			if (!string.IsNullOrEmpty(record.Sku))
				return $"SELECT * FROM Item WHERE Sku = '{QueryHelper.PrepareValueForQuery(record.Sku)}' STARTPOSITION 1 MAXRESULTS 2";
			return $"SELECT * FROM Item WHERE Name = '{QueryHelper.PrepareValueForQuery(record.Name)}' STARTPOSITION 1 MAXRESULTS 2";
		}

		protected override void LookupRelatedRecords(Item record)
		{
			// The one account helper serves the income, expense and asset references, each matched
			// on Name.
			_accountLookupHelper.LookupReferenceType(record.IncomeAccountRef, "Name");
			_accountLookupHelper.LookupReferenceType(record.ExpenseAccountRef, "Name");
			_accountLookupHelper.LookupReferenceType(record.AssetAccountRef, "Name");
			_taxCodeLookupHelper.LookupReferenceType(record.SalesTaxCodeRef, "Name");
			_taxCodeLookupHelper.LookupReferenceType(record.PurchaseTaxCodeRef, "Name");
		}

		protected override string GetFriendlyRecordIdentifier(Record<Item> record)
		{
			// The identifier falls back from Sku to Name to the base text. The ?. operator keeps a
			// record with null Data from throwing.
			if (!string.IsNullOrEmpty(record.Data?.Sku))
				return $"item with Sku '{record.Data.Sku}'";
			if (!string.IsNullOrEmpty(record.Data?.Name))
				return $"item with Name '{record.Data.Name}'";
			return base.GetFriendlyRecordIdentifier(record);
		}
	}
}
