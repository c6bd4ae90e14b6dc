/*
 * Imports credit memos into QuickBooks Online as a workflow task built on UploadTransactions.
 * PreValidateData checks each record and collects every problem as a message instead of stopping
 * at the first one. LookupRelatedRecords then resolves the name-based references on the lines, the
 * customer and the payment method. The payment method helper exists only between Initialise and
 * Deinitialise.
 */
using Intuit.Ipp.Data;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.QuickBooksOnline.Helpers;
using Quaberia.SAAS.QuickBooksOnline.Objects;

namespace Quaberia.SAAS.QuickBooksOnline.Tasks
{
	[Task("Import Credit Memos", "Workflow")]
	[HelpLink("quickbooks-online/import-credit-memos.html")]
	public class UploadCreditMemos : UploadTransactions<CreditMemo>
	{
		private LookupHelper<PaymentMethod> _paymentMethodLookupHelper;

		public UploadCreditMemos() : base("credit_memos")
		{
			Name = "Import Credit Memos";
			PreventReprocessing = true;
		}

		protected override void Initialise()
		{
			base.Initialise();

			// The inherited setup runs before this helper is created, and Deinitialise clears it
			// after the inherited teardown.
			_paymentMethodLookupHelper = new LookupHelper<PaymentMethod>(Context);
		}

		protected override void Deinitialise()
		{
			base.Deinitialise();

			_paymentMethodLookupHelper = null;
		}

		protected override ValidationResult PreValidateData(CreditMemo record)
		{
			var validationResult = base.PreValidateData(record);
			if (!string.IsNullOrEmpty(record.DocNumber))
			{
				// Only the length of a DocNumber is checked, so 22 characters fails. An empty
				// DocNumber is an error only when AutoDocNumber is false and the company
				// preference requires custom transaction numbers.
				if (record.DocNumber.Length > 21)
					validationResult.Messages.Add("DocNumber has a maximum length of 21 characters.");
			}
			else if (!record.AutoDocNumber && Preferences.SalesFormsPrefs.CustomTxnNumbers)
				validationResult.Messages.Add("DocNumber is required, either AutoDocNumber needs to be provided as true in the XML or Custom Transaction Numbers needs to be switched off in QuickBooks.");

			foreach (var line in record.Line)
			{
				if (!line.AmountSpecified)
					validationResult.Messages.Add("Amount is required for Lines.");

				if (!line.DetailTypeSpecified)
					validationResult.Messages.Add("DetailType is required for Lines.");

				// Every case ends with continue, which moves the foreach on to the next line.
				// Discount, group, description-only and subtotal lines get no detail checks, and
				// any other type is reported as unsupported.
				switch (line.DetailType)
				{
					case LineDetailTypeEnum.DiscountLineDetail:
						continue;
					case LineDetailTypeEnum.SalesItemLineDetail:
						if (line.AnyIntuitObject is SalesItemLineDetail detail)
						{
							// && binds tighter than ||, so this fails when ItemRef is null or when
							// both Value and name are empty. A ref that carries only a name passes
							// here and is resolved during lookup.
							if (detail.ItemRef == null || string.IsNullOrEmpty(detail.ItemRef.Value) && string.IsNullOrEmpty(detail.ItemRef.name))
								validationResult.Messages.Add("Either ItemRef must be provided with the item id, or ItemRef name attribute must contain the items sku or name for lookup");
							if (!detail.QtySpecified)
								validationResult.Messages.Add("Qty is required for SalesItemLineDetail Lines.");

							if (detail.TaxCodeRef == null || string.IsNullOrEmpty(detail.TaxCodeRef.Value) && string.IsNullOrEmpty(detail.TaxCodeRef.name))
								validationResult.Messages.Add(
									"Either TaxCodeRef must be provided with the tax id, or the TaxCodeRef name attribute must contain the tax name for lookup");
						}
						else
							validationResult.Messages.Add("SalesItemLineDetail must be provided");

						continue;
					case LineDetailTypeEnum.GroupLineDetail:
					case LineDetailTypeEnum.DescriptionOnly:
					case LineDetailTypeEnum.SubTotalLineDetail:
						continue;
					default:
						validationResult.Messages.Add($"Unsupported line type: {line.DetailType}");
						continue;
				}
			}

			if (record.CustomerRef == null || string.IsNullOrEmpty(record.CustomerRef.Value) && string.IsNullOrEmpty(record.CustomerRef.name))
				validationResult.Messages.Add("Either CustomerRef must be provided with the customer id, or CustomerRef name attribute must be provided for lookup.");

			// Success is recomputed from the message list, so any message, including one added by
			// the base validation, fails the record.
			validationResult.Success = validationResult.Messages.Count == 0;

			return validationResult;
		}

		protected override void LookupRelatedRecords(CreditMemo record)
		{
			SalesItemLineDetail detail = null;
			foreach (var line in record.Line)
			{
				// Because && short-circuits, the assignment runs only on sales item lines. A
				// detail of another type gives null, and that line is skipped.
				if (line.DetailType == LineDetailTypeEnum.SalesItemLineDetail && (detail = line.AnyIntuitObject as SalesItemLineDetail) != null)
				{
					// The item is looked up by Sku first, and Name is tried only when that call
					// returns false.
					if (!ItemLookupHelper.LookupReferenceType(detail.ItemRef, "Sku", false))
						ItemLookupHelper.LookupReferenceType(detail.ItemRef, "Name");

					TaxCodeLookupHelper.LookupReferenceType(detail.TaxCodeRef, "Name");
				}
			}

			// The customer field used for the lookup comes from the MatchField setting rather than
			// a fixed field name.
			CustomerLookupHelper.LookupReferenceType(record.CustomerRef, MatchField.ToString());
			_paymentMethodLookupHelper.LookupReferenceType(record.PaymentMethodRef, "Name");
		}
	}
}
