using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Quaberia.Core.Attributes;
using Quaberia.ERP.Sage200Online.Objects;
using Quaberia.ERP.Sage200Online.Helpers;

namespace Quaberia.ERP.Sage200Online.Tasks
{
    /// <summary>
    /// Task that posts each sales invoice as a new transaction, resolving customer and tax code ids
    /// first.
    /// </summary>
    [Task("Import Sales Invoices", "Workflow")]
	[HelpLink("sage-200-online/import-sales-invoices.html")]
	public class UploadSalesInvoices : BaseUploadTask<SalesInvoice>
	{
		#region ConstructorsSection

		public UploadSalesInvoices(): base("sales_invoices")
		{
			this.Name = "Import Sales Invoices";
			
			// Duplicate checking is on by default, so rerunning the same input skips records
			// already processed.
			this.PreventReprocessing = true;
		}

		#endregion

		#region MembersSection

		private CustomerLookupHelper _customerHelper;
		private TaxCodeLookupHelper _taxCodeHelper;		

		#endregion

		#region PropertiesSection
		
		[Category("Import Settings"), DisplayName("Prevent Reprocessing"), Description("Prevent the same record being processed more than once.")]
		public bool PreventReprocessing { get; set; }		

		#endregion

		#region MethodsSection
		
		protected override void Initialise()
		{
			_customerHelper = new CustomerLookupHelper(this.Client);
			_taxCodeHelper = new TaxCodeLookupHelper(this.Client);
		}

		protected override void Deinitialise()
		{
			_customerHelper = null;
			_taxCodeHelper = null;
		}

		/// <summary>
		/// Every check runs even after one fails, so all problems with a record are logged
		/// together.
		/// </summary>
		protected override bool PreValidateRecord(SalesInvoice record)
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
				// A urn marks an existing transaction; this task only creates, so any urn rejects
				// the record.
				this.LogError(record, $"You cannot update existing sales invoices. If you did not intend to update an existing sales invoice, please remove the urn element from the XML.", "Error");
				valid = false;
			}

			//Check if the customer ID is set and if not try and pick it up from the object tree
			if (!record.customer_id.HasValue && String.IsNullOrEmpty(record.customer?.reference) && String.IsNullOrEmpty(record.customer?.external_id))
			{
				this.LogError(record, "A customer_id or customer/reference must be provided for the sales invoice.", "Error");
				valid = false;
			}

			//Return the validation result
			return valid;
		}

		protected override bool ProcessRecord(ref SalesInvoice record)
		{
			//Get relational record IDs
			if (!record.customer_id.HasValue)
				record.customer_id = _customerHelper.GetId(record.customer, true);

			//Get the tax code Ids
			foreach (var ti in record.tax_analysis_items)
			{
				// Tax ids must all be resolved before the header tax is calculated below, which is
				// handed the same items.
				if (!ti.id.HasValue)
					ti.id = _taxCodeHelper.GetId(ti.tax_code, true);
			}

			//Calculate the header tax amount if there are multiple tax codes on the header only (Add the line level taxes per tax code together)
			if (record.tax_analysis_items.Count > 1)
			{
				// A document_tax_value supplied in the input is kept; it is only calculated when
				// missing and there are two or more tax items.
				if (!record.document_tax_value.HasValue)
					record.document_tax_value = TransactionHelper.CalculateHeaderTax(record.tax_analysis_items, _taxCodeHelper);
			}

			//Attempt to import
			TransactionResponse response;
			response = this.Client.Post<TransactionResponse>("sales_invoices", record);

			//Populate fields
			TransactionHelper.PopulateFields(this.Client, response, record, this.Parent.Log);

			//Return result
			return true;
		}

		/// <summary>
		/// Falls back to the base identifier when the record has no reference.
		/// </summary>
		protected override string GetFriendlyRecordIdentifier(SalesInvoice record)
		{
			if (!String.IsNullOrEmpty(record.reference)) 
				return $"sales invoice with reference '{record.reference}'";
			
			return base.GetFriendlyRecordIdentifier(record);
		}
		
		#endregion

	}
}
