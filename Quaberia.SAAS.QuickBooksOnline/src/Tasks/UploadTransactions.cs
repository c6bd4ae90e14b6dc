/*
 * Shared base for transaction import tasks such as purchase orders and sales receipts. Initialise
 * creates customer, item and tax code lookup helpers and loads the company Preferences once; the
 * subclasses read these for validation rules and custom field definitions, and Deinitialise clears
 * them. It matches existing records by DocNumber, resolves custom field names to definition ids,
 * and names records by DocNumber in messages.
 */
using Intuit.Ipp.Core;
using Intuit.Ipp.Data;
using Intuit.Ipp.DataService;
using System;
using System.ComponentModel;
using System.Linq;
using Quaberia.Core.Extensions;
using Quaberia.SAAS.QuickBooksOnline.Extensions;
using Quaberia.SAAS.QuickBooksOnline.Helpers;
using Quaberia.SAAS.QuickBooksOnline.Objects;

namespace Quaberia.SAAS.QuickBooksOnline.Tasks
{
	public abstract class UploadTransactions<T> : BaseUploadTask<T>
		where T : Transaction, IEntity, new()
	{
		#region Constructors

		public UploadTransactions(string dataType) : base(dataType)
		{
			this.MatchField = MatchFieldsEnum.DisplayName;
		}

		#endregion

		#region Public Members

		[Category("Import Settings")]
		[DisplayName("Match Customers/Vendors On")]
		[Description("Select the field in Quickbooks to match the name attribute on the CustomerRef/VendorRef element to.")]
		public MatchFieldsEnum MatchField { get; set; }

		#endregion

		#region Protected Members

		protected LookupHelper<Customer> CustomerLookupHelper { get; private set; }
		protected LookupHelper<Item> ItemLookupHelper { get; private set; }
		protected LookupHelper<TaxCode> TaxCodeLookupHelper { get; private set; }
		protected Preferences Preferences { get; private set; }

		protected override void Initialise()
		{
			this.CustomerLookupHelper = new LookupHelper<Customer>(this.Context);
			this.ItemLookupHelper = new LookupHelper<Item>(this.Context);
			this.TaxCodeLookupHelper = new LookupHelper<TaxCode>(this.Context);

			// Fetches the first page of one Preferences entity; First throws if the service
			// returns none.
			this.Preferences = this.DataService.FindAll<Preferences>(new Preferences(), 1, 1).First();
		}

		protected override void Deinitialise()
		{
			this.CustomerLookupHelper = null;
			this.ItemLookupHelper = null;
			this.TaxCodeLookupHelper = null;

			this.Preferences = null;
		}

		protected override string GetMatchQuery(T record)
		{
			if (!string.IsNullOrEmpty(record.DocNumber))
			{
				// Example: DocNumber 1001 on a PurchaseOrder gives SELECT * FROM PurchaseOrder
				// WHERE DocNumber = '1001' STARTPOSITION 1 MAXRESULTS 2.
				return string.Format("SELECT * FROM {0} WHERE DocNumber = '{1}' STARTPOSITION 1 MAXRESULTS 2", typeof(T).Name, QueryHelper.PrepareValueForQuery(record.DocNumber));
			}

			// Without a DocNumber, no match query is produced.
			return null;
		}

		protected void LookupCustomFields(T record, bool salesTransaction)
		{
			if (record.CustomField != null)
			{
				foreach (CustomField custom in record.CustomField)
				{
					// Fields that already carry a DefinitionId are kept; the others are matched by
					// name against the definitions in Preferences.
					if (string.IsNullOrEmpty(custom.DefinitionId))
					{
						foreach (CustomFieldDefinition field in salesTransaction ? this.Preferences.SalesFormsPrefs.CustomField : this.Preferences.VendorAndPurchasesPrefs.POCustomField)
						{
							if (field is StringTypeCustomFieldDefinition)
							{
								StringTypeCustomFieldDefinition stringField = field as StringTypeCustomFieldDefinition;

								// A definition matches when the text of its first CustomField
								// entry's AnyIntuitObject equals the field's name.
								if (stringField.CustomField.Length > 0 && stringField.CustomField[0].AnyIntuitObject.ToString() == custom.Name)
								{
									string definitionId = stringField.CustomField[0].Name;

									// Only the last character of the entry's Name becomes the
									// DefinitionId, so a Name ending in 3 gives 3; an empty Name
									// gives an empty id and triggers the exception below.
									custom.DefinitionId = definitionId.Length > 0 ? definitionId.Substring(definitionId.Length - 1) : string.Empty;

									break;
								}
							}
						}

						if (string.IsNullOrEmpty(custom.DefinitionId))
						{
							throw new Exception(string.Format("The custom field '{0}' does not exist in QuickBooks.", custom.Name));
						}
					}
				}
			}
		}

		protected override void ProcessSuccessRecord(T record)
		{
			record.Line.ConvertUnitPricesToDecimal();
		}

		protected override string GetFriendlyRecordIdentifier(Record<T> record)
		{
			// The null-conditional guard lets records without Data fall back to the base
			// identifier.
			if (!string.IsNullOrEmpty(record.Data?.DocNumber))
			{
				return string.Format("{0} with DocNumber '{1}'", typeof(T).GetFriendlyName(), record.Data.DocNumber);
			}
			else
			{
				return base.GetFriendlyRecordIdentifier(record);
			}
		}

		#endregion
	}
}
