/*
 * Imports sales receipts into QuickBooks Online on top of UploadTransactions. Initialise adds a
 * ship method lookup helper to the shared ones. PreValidateData gathers one message for each
 * problem and succeeds only when there are none. LookupRelatedRecords resolves item, tax code,
 * customer and ship method references by name and maps custom fields against the sales form
 * definitions.
 */
using Intuit.Ipp.Data;
using Intuit.Ipp.DataService;
using Intuit.Ipp.QueryFilter;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.QuickBooksOnline.Helpers;
using Quaberia.SAAS.QuickBooksOnline.Objects;

namespace Quaberia.SAAS.QuickBooksOnline.Tasks
{
	[TaskAttribute("Import Sales Receipts", "Workflow")]
	[HelpLinkAttribute("quickbooks-online/import-sales-receipts.html")]
	public class UploadSalesReceipts : UploadTransactions<SalesReceipt>
	{
		#region Constructors

		public UploadSalesReceipts() : base("sales_receipts")
		{
			this.Name = "Import Sales Receipts";
			this.PreventReprocessing = true;
		}

		#endregion

		#region Protected Members

		protected override void Initialise()
		{
			base.Initialise();

			_shipMethodLookupHelper = new LookupHelper<ShipMethod>(this.Context);
		}

		protected override void Deinitialise()
		{
			base.Deinitialise();

			_shipMethodLookupHelper = null;
		}

		protected override ValidationResult PreValidateData(SalesReceipt record)
		{
			ValidationResult result = base.PreValidateData(record);

			if (!string.IsNullOrEmpty(record.DocNumber) && record.DocNumber.Length > 21)
			{
				result.Messages.Add("DocNumber has a maximum length of 21 characters.");
			}
			else if (string.IsNullOrEmpty(record.DocNumber) && !record.AutoDocNumber && this.Preferences.SalesFormsPrefs.CustomTxnNumbers)
			{
				result.Messages.Add("DocNumber is required, either AutoDocNumber needs to be provided as true in the XML or Custom Transaction Numbers needs to be switched off in QuickBooks.");
			}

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

				switch (line.DetailType)
				{
					// Discount, group, description-only and subtotal lines are accepted without
					// further checks.
					case LineDetailTypeEnum.DiscountLineDetail:
					case LineDetailTypeEnum.GroupLineDetail:
					case LineDetailTypeEnum.DescriptionOnly:
					case LineDetailTypeEnum.SubTotalLineDetail:
					{
						break;
					}
					case LineDetailTypeEnum.SalesItemLineDetail:
					{
							SalesItemLineDetail lineDetailItem = line.AnyIntuitObject as SalesItemLineDetail;

							if (lineDetailItem != null)
							{
								// Unlike purchase order item lines, a null ItemRef is rejected
								// here, as well as one with neither Value nor name.
								if (lineDetailItem.ItemRef == null || (string.IsNullOrEmpty(lineDetailItem.ItemRef.Value) && string.IsNullOrEmpty(lineDetailItem.ItemRef.name)))
								{
									result.Messages.Add("Either ItemRef must be provided with the item id, or ItemRef name attribute must contain the items sku or name for lookup");
								}

								if (!lineDetailItem.QtySpecified)
								{
									result.Messages.Add("Qty is required for SalesItemLineDetail Lines.");
								}

								if (lineDetailItem.TaxCodeRef == null || (string.IsNullOrEmpty(lineDetailItem.TaxCodeRef.Value) && string.IsNullOrEmpty(lineDetailItem.TaxCodeRef.name)))
								{
									result.Messages.Add("Either TaxCodeRef must be provided with the tax id, or the TaxCodeRef name attribute must contain the tax name for lookup");
								}
							}
							else
							{
								result.Messages.Add("SalesItemLineDetail must be provided");
							}

							break;
						}
					default:
					{
						result.Messages.Add(string.Format("Unsupported line type: {0}", line.DetailType));
						break;
					}
				}
			}

			if (record.CustomerRef == null || (string.IsNullOrEmpty(record.CustomerRef.Value) && string.IsNullOrEmpty(record.CustomerRef.name)))
			{
				result.Messages.Add("Either CustomerRef must be provided with the customer id, or CustomerRef name attribute must be provided for lookup.");
			}

			// Recomputed from the message count, overriding any Success value set by the base
			// validation.
			result.Success = result.Messages.Count == 0;

			return result;
		}

		protected override void LookupRelatedRecords(SalesReceipt record)
		{
			// Only sales item lines carry references to resolve here; the other accepted line
			// types are skipped. The helpers come from Initialise, which must have run first.
			foreach (Line line in record.Line)
			{
				if (line.DetailType == LineDetailTypeEnum.SalesItemLineDetail)
				{
					SalesItemLineDetail lineDetail = line.AnyIntuitObject as SalesItemLineDetail;

					if (lineDetail != null)
					{
						// Sku is tried first without throwing, then Name, which throws if the item
						// is not found.
						if (!ItemLookupHelper.LookupReferenceType(lineDetail.ItemRef, "Sku", false))
						{
							ItemLookupHelper.LookupReferenceType(lineDetail.ItemRef);
						}

						TaxCodeLookupHelper.LookupReferenceType(lineDetail.TaxCodeRef);
					}
				}
			}

			CustomerLookupHelper.LookupReferenceType(record.CustomerRef, this.MatchField.ToString());
			// Matched on Name by default; a null ShipMethodRef returns false without a query and
			// is not treated as an error.
			_shipMethodLookupHelper.LookupReferenceType(record.ShipMethodRef);

			// true selects the custom field definitions from SalesFormsPrefs.
			this.LookupCustomFields(record, true);
		}

		#endregion

		#region Private Members

		private LookupHelper<ShipMethod> _shipMethodLookupHelper;

		#endregion
	}
}
