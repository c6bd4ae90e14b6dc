/*
 * Imports purchase orders into QuickBooks Online on top of UploadTransactions. Initialise adds
 * account and vendor lookup helpers to the shared ones. PreValidateData collects one message per
 * problem and succeeds only when there are none. LookupRelatedRecords then fills missing reference
 * Ids from names and maps custom fields against the purchase order definitions held in
 * Preferences.
 */
using Intuit.Ipp.Data;
using Intuit.Ipp.DataService;
using Intuit.Ipp.QueryFilter;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.QuickBooksOnline.Helpers;
using Quaberia.SAAS.QuickBooksOnline.Objects;

namespace Quaberia.SAAS.QuickBooksOnline.Tasks
{
	[TaskAttribute("Import Purchase Orders", "Workflow")]
	[HelpLinkAttribute("quickbooks-online/import-purchase-orders.html")]
	public class UploadPurchaseOrders : UploadTransactions<PurchaseOrder>
	{
		#region Constructors

		public UploadPurchaseOrders() : base("purchase_orders")
		{
			this.Name = "Import Purchase Orders";
			this.PreventReprocessing = true;
		}

		#endregion

		#region Protected Methods

		protected override void Initialise()
		{
			// The base runs first so the shared helpers and Preferences exist before the account
			// and vendor helpers are added.
			base.Initialise();

			_accountLookupHelper = new LookupHelper<Account>(this.Context);
			_vendorLookupHelper = new LookupHelper<Vendor>(this.Context);
		}

		protected override void Deinitialise()
		{
			base.Deinitialise();

			// Dropping the helpers also discards their per-instance name caches.
			_accountLookupHelper = null;
			_vendorLookupHelper = null;
		}

		protected override ValidationResult PreValidateData(PurchaseOrder record)
		{
			ValidationResult result = base.PreValidateData(record);

			// The length check and the required check exclude each other: a 22-character DocNumber
			// yields only the length message, while an empty one is flagged only when the
			// SalesFormsPrefs custom transaction numbers setting is on.
			if (!string.IsNullOrEmpty(record.DocNumber) && record.DocNumber.Length > 21)
			{
				result.Messages.Add("DocNumber has a maximum length of 21 characters.");
			}
			else if (string.IsNullOrEmpty(record.DocNumber) && this.Preferences.SalesFormsPrefs.CustomTxnNumbers)
			{
				result.Messages.Add("DocNumber is required when Custom Transaction Numbers is switched on in QuickBooks.");
			}

			// Every line is checked and messages accumulate, so one record can report several
			// problems at once.
			foreach (Line line in record.Line)
			{
				if (!line.AmountSpecified)
				{
					result.Messages.Add("Amount is required for Lines.");
				}

				if (!line.DetailTypeSpecified)
				{
					result.Messages.Add("DetailType is required for Lines.");
				}

				// The switch runs even when DetailType was not supplied, so such a line is also
				// judged by the enum's default value.
				switch (line.DetailType)
				{
					case LineDetailTypeEnum.ItemBasedExpenseLineDetail:

						ItemBasedExpenseLineDetail lineDetailItem = line.AnyIntuitObject as ItemBasedExpenseLineDetail;

						if (lineDetailItem != null)
						{
							// A missing ItemRef passes here; only an ItemRef that is present with
							// neither Value nor name is rejected.
							if (lineDetailItem.ItemRef != null && string.IsNullOrEmpty(lineDetailItem.ItemRef.Value) && string.IsNullOrEmpty(lineDetailItem.ItemRef.name))
							{
								result.Messages.Add("When an ItemRef is provided, either the value should be set to the item id, or the name attribute should contain the item's sku or name for lookup");
							}

							if (!lineDetailItem.QtySpecified)
							{
								result.Messages.Add("Qty is required for ItemBasedExpenseLineDetail Lines.");
							}

							if (lineDetailItem.TaxCodeRef == null || (string.IsNullOrEmpty(lineDetailItem.TaxCodeRef.Value) && string.IsNullOrEmpty(lineDetailItem.TaxCodeRef.name)))
							{
								result.Messages.Add("Either TaxCodeRef must be provided with the tax id, or the TaxCodeRef name attribute must contain the tax name for lookup");
							}
						}
						else
						{
							result.Messages.Add("ItemBasedExpenseLineDetail must be provided");
						}

						break;
					case LineDetailTypeEnum.AccountBasedExpenseLineDetail:

						AccountBasedExpenseLineDetail accountDetailItem = line.AnyIntuitObject as AccountBasedExpenseLineDetail;

						if (accountDetailItem != null)
						{
							if (accountDetailItem.AccountRef == null || (string.IsNullOrEmpty(accountDetailItem.AccountRef.Value) && string.IsNullOrEmpty(accountDetailItem.AccountRef.name)))
							{
								result.Messages.Add("Either AccountRef must be provided with the account id, or AccountRef name attribute must contain the account name for lookup");
							}

							if (accountDetailItem.TaxCodeRef == null || (string.IsNullOrEmpty(accountDetailItem.TaxCodeRef.Value) && string.IsNullOrEmpty(accountDetailItem.TaxCodeRef.name)))
							{
								result.Messages.Add("Either TaxCodeRef must be provided with the tax id, or the TaxCodeRef name attribute must contain the tax name for lookup");
							}
						}
						else
						{
							result.Messages.Add("AccountBasedExpenseLineDetail must be provided");
						}

						break;
					default:
						result.Messages.Add(string.Format("Unsupported line type: {0}", line.DetailType));
						break;
				}
			}

			if (record.VendorRef == null || (string.IsNullOrEmpty(record.VendorRef.Value) && string.IsNullOrEmpty(record.VendorRef.name)))
			{
				result.Messages.Add("Either VendorRef must be provided with the vendor id, or VendorRef name attribute must be provided for lookup.");
			}

			// Success is recomputed from the message count, replacing whatever the base validation
			// set, so any message the base added also fails the record.
			result.Success = result.Messages.Count == 0;

			return result;
		}

		protected override void LookupRelatedRecords(PurchaseOrder record)
		{
			// The helpers used here are created in Initialise, so it must have run first; each
			// lookup leaves a reference that already has a Value unchanged.
			foreach (Line line in record.Line)
			{
				if (line.DetailType == LineDetailTypeEnum.ItemBasedExpenseLineDetail)
				{
					ItemBasedExpenseLineDetail lineDetail = line.AnyIntuitObject as ItemBasedExpenseLineDetail;

					if (lineDetail != null)
					{
						// Item names are first tried against Sku without throwing; only if that
						// fails is a Name lookup made, and that one throws when nothing matches.
						if (!ItemLookupHelper.LookupReferenceType(lineDetail.ItemRef, "Sku", false))
						{
							ItemLookupHelper.LookupReferenceType(lineDetail.ItemRef);
						}

						TaxCodeLookupHelper.LookupReferenceType(lineDetail.TaxCodeRef);
						// Item-based lines match customers on DisplayName, whereas account-based
						// lines below use the configured MatchField.
						CustomerLookupHelper.LookupReferenceType(lineDetail.CustomerRef, "DisplayName");
					}
				}
				else if (line.DetailType == LineDetailTypeEnum.AccountBasedExpenseLineDetail)
				{
					AccountBasedExpenseLineDetail lineDetail = line.AnyIntuitObject as AccountBasedExpenseLineDetail;

					if (lineDetail != null)
					{
						_accountLookupHelper.LookupReferenceType(lineDetail.AccountRef);
						TaxCodeLookupHelper.LookupReferenceType(lineDetail.TaxCodeRef);
						CustomerLookupHelper.LookupReferenceType(lineDetail.CustomerRef, this.MatchField.ToString());
					}
				}
			}

			// The enum name of MatchField becomes the query field, for example DisplayName.
			_vendorLookupHelper.LookupReferenceType(record.VendorRef, this.MatchField.ToString());

			// false selects the purchase order custom field definitions from
			// VendorAndPurchasesPrefs.
			this.LookupCustomFields(record, false);
		}

		#endregion

		#region Private Members

		private LookupHelper<Account> _accountLookupHelper;
		private LookupHelper<Vendor> _vendorLookupHelper;

		#endregion
	}
}
