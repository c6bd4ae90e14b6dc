/*
 * Imports sales payments. Initialise creates bank, customer and currency lookups on the shared
 * Client, and the currency lookup wraps an ISO code lookup. PreValidateRecord rejects duplicates,
 * records with a urn, and records missing a customer identifier or cheque_value. ProcessRecord
 * fills any absent customer, bank and currency IDs, posts the record to sales_payments and feeds
 * the response to TransactionHelper.PopulateFields. ProcessRecord uses the helpers that Initialise
 * sets up, so Initialise must run first.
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
    [Task("Import Sales Payments", "Workflow")]
	[HelpLink("sage-200-online/import-sales-payments.html")]
	public class UploadSalesPayments : BaseUploadTask<SalesPayment>
	{
		#region ConstructorsSection

		public UploadSalesPayments(): base("sales_payments")
		{
			this.Name = "Import Sales Payments";
			
			// Defaults to true, so PreValidateRecord calls IsDuplicate unless the option is turned
			// off.
			this.PreventReprocessing = true;
		}

		#endregion

		#region MembersSection

		private BankLookupHelper _bankHelper;
		private CustomerLookupHelper _customerHelper;
		private CurrencyLookupHelper _currencyHelper;
		private CurrencyIsoCodeLookupHelper _currencyIsoCodeHelper;		

		#endregion

		#region PropertiesSection
		
		[Category("Import Settings"), DisplayName("Prevent Reprocessing"), Description("Prevent the same record being processed more than once.")]
		public bool PreventReprocessing { get; set; }		

		#endregion

		#region MethodsSection
		
		protected override void Initialise()
		{
			_bankHelper = new BankLookupHelper(this.Client);
			_customerHelper = new CustomerLookupHelper(this.Client);
			_currencyIsoCodeHelper = new CurrencyIsoCodeLookupHelper(this.Client);
            // The ISO code helper built on the line above is passed in here, so these two lines
            // must stay in this order.
            _currencyHelper = new CurrencyLookupHelper(this.Client, _currencyIsoCodeHelper);
		}

		protected override void Deinitialise()
		{
			_bankHelper = null;
			_customerHelper = null;
			_currencyHelper = null;
		}

		/// <summary>
		/// Accumulates into one flag so that every failing check logs its own error instead of
		/// stopping at the first.
		/// </summary>
		protected override bool PreValidateRecord(SalesPayment record)
		{
			//Perform task validation
			var valid = true;

			//Check if the record already exists in the system and take the correct action
			if (this.PreventReprocessing)
			{
				if(this.IsDuplicate(record))
					valid = false;
			}
						
			//Check if the URN is already set
			if (!String.IsNullOrEmpty(record.urn))
			{
				this.LogError(record, $"You cannot update existing sales payments. If you did not intend to update an existing sales payment, please remove the urn element from the XML.", "Error");
				valid = false;
			}

			//Check if the customer ID is set and if not try and pick it up from the object tree
			if (!record.customer_id.HasValue && String.IsNullOrEmpty(record.customer?.reference) && String.IsNullOrEmpty(record.customer?.external_id))
			{
				// Fires only when customer_id, customer.reference and customer.external_id are all
				// missing. A null customer makes both ?. reads null, which counts as empty.
				this.LogError(record, "A customer_id or customer/reference must be provided for the sales payment.", "Error");
				valid = false;
			}

			//Check if the cheque value has been set
			if (!record.cheque_value.HasValue)
			{
				this.LogError(record, $"The cheque_value must be provided for the sales payment.", "Error");
				valid = false;
			}

			//Return the validation result
			return valid;
		}

		protected override bool ProcessRecord(ref SalesPayment record)
		{
			//Get relational record IDs
			if (!record.customer_id.HasValue)
				record.customer_id = _customerHelper.GetId(record.customer, true);
			
			// Like the customer ID, bank and currency IDs are looked up only when not already
			// given, so explicit IDs win.
			if (!record.bank_id.HasValue)
				record.bank_id = _bankHelper.GetId(record.bank, true);

			if (!record.cheque_currency_id.HasValue)
				record.cheque_currency_id = _currencyHelper.GetId(record.cheque_currency, true);

			//Attempt to import
			var response = this.Client.Post<TransactionResponse>("sales_payments", record);

			//Populate fields
			TransactionHelper.PopulateFields(this.Client, response, record, this.Parent.Log);

			//Return result
			return true;
		}

		protected override string GetFriendlyRecordIdentifier(SalesPayment record)
		{
			// A reference of 'SP9' gives "sales payment with reference 'SP9'"; a null or empty
			// reference defers to the base identifier.
			if (!String.IsNullOrEmpty(record.reference)) 
				return $"sales payment with reference '{record.reference}'";
			
			return base.GetFriendlyRecordIdentifier(record);
		}
		
		#endregion

	}
}
