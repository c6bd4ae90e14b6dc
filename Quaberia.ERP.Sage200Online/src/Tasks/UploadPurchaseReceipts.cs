/*
 * Imports purchase receipts with the same flow as purchase payments. Initialise creates bank,
 * currency and supplier lookups on the shared Client. PreValidateRecord rejects duplicates,
 * records that already carry a urn, and records missing a supplier identifier or cheque_value.
 * ProcessRecord resolves any absent IDs, posts the record to purchase_receipts and passes the
 * response to TransactionHelper.PopulateFields. The lookups are created in Initialise, which
 * ProcessRecord relies on.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Quaberia.Core.Attributes;
using Quaberia.ERP.Sage200Online.Objects;
using Quaberia.ERP.Sage200Online.Helpers;

namespace Quaberia.ERP.Sage200Online.Tasks
{
    [Task("Import Purchase Receipts", "Workflow")]
	[HelpLink("sage-200-online/import-purchase-receipts.html")]
	public class UploadPurchaseReceipts : BaseUploadTask<PurchaseReceipt>
	{
		#region ConstructorsSection

		public UploadPurchaseReceipts(): base("purchase_receipts")
		{
			this.Name = "Import Purchase Receipts";
			
			// On by default, so each record goes through IsDuplicate unless the setting is
			// cleared.
			this.PreventReprocessing = true;
		}

		#endregion

		#region MembersSection

		private BankLookupHelper _bankHelper;
		private CurrencyLookupHelper _currencyHelper;
		private CurrencyIsoCodeLookupHelper _currencyIsoCodeHelper;
		private SupplierLookupHelper _supplierHelper;		

		#endregion

		#region PropertiesSection
		
		[Category("Import Settings"), DisplayName("Prevent Reprocessing"), Description("Prevent the same record being processed more than once.")]
		public bool PreventReprocessing { get; set; }		

		#endregion

		#region MethodsSection
		
		protected override void Initialise()
		{
			_bankHelper = new BankLookupHelper(this.Client);
			_currencyIsoCodeHelper = new CurrencyIsoCodeLookupHelper(this.Client);
            // Depends on the ISO code helper constructed on the previous line; reversing the order
            // would pass null.
            _currencyHelper = new CurrencyLookupHelper(this.Client, _currencyIsoCodeHelper);
			_supplierHelper = new SupplierLookupHelper(this.Client);
		}

		protected override void Deinitialise()
		{
			_bankHelper = null;
			_currencyHelper = null;
			_supplierHelper = null;
		}

		/// <summary>
		/// Every check runs and logs independently. A record with a urn and no cheque_value
		/// therefore reports two errors and returns false.
		/// </summary>
		protected override bool PreValidateRecord(PurchaseReceipt record)
		{
			//Perform task validation
			var valid = true;

			//Check if the record already exists in the system and take the correct action
			if (this.PreventReprocessing)
			{
				if (this.IsDuplicate(record))
					valid = false;
			}
			
			//Check if the URN is already set
			if (!String.IsNullOrEmpty(record.urn))
			{
				this.LogError(record, $"You cannot update existing purchase receipts. If you did not intend to update an existing purchase receipt, please remove the urn element from the XML.", "Error");
				valid = false;
			}

			//Check if the supplier ID is set and if not try and pick it up from the object tree
			if (!record.supplier_id.HasValue && String.IsNullOrEmpty(record.supplier?.reference) && String.IsNullOrEmpty(record.supplier?.external_id))
			{
				// The supplier passes if supplier_id, supplier.reference or supplier.external_id
				// is set. With supplier null, the ?. reads give null and count as empty.
				this.LogError(record, "A supplier_id or supplier/reference must be provided for the purchase receipt.", "Error");
				valid = false;
			}
			

			//Check if the cheque value has been set
			if (!record.cheque_value.HasValue)
			{
				this.LogError(record, $"The cheque_value must be provided for the purchase receipt.", "Error");
				valid = false;
			}
			
			//Return the validation result
			return valid;
		}

		protected override bool ProcessRecord(ref PurchaseReceipt record)
		{
			//Get relational record IDs
			if (!record.supplier_id.HasValue)
				record.supplier_id = _supplierHelper.GetId(record.supplier, true);
			// IDs present in the input are kept. Only missing ones are resolved from the nested
			// bank and cheque_currency objects.
			if (!record.bank_id.HasValue)
				record.bank_id = _bankHelper.GetId(record.bank, true);
			if (!record.cheque_currency_id.HasValue)
				record.cheque_currency_id = _currencyHelper.GetId(record.cheque_currency, true);
						
			//Attempt to import
			var response = this.Client.Post<TransactionResponse>("purchase_receipts", record);

			//Populate fields
			TransactionHelper.PopulateFields(this.Client, response, record, this.Parent.Log);

			//Return result
			return true;
		}

		protected override string GetFriendlyRecordIdentifier(PurchaseReceipt record)
		{
			// For reference 'R-7' this returns "purchase receipt with reference 'R-7'"; otherwise
			// the base identifier is used.
			if (!String.IsNullOrEmpty(record.reference)) 
				return $"purchase receipt with reference '{record.reference}'";
			
			return base.GetFriendlyRecordIdentifier(record);
		}
		
		#endregion

	}
}
