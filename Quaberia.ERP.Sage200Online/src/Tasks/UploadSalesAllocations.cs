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
    /// Task that allocates posted sales transactions against each other for one customer; the lines
    /// must net to zero.
    /// </summary>
    [Task("Import Sales Allocations", "Workflow")]
	public class UploadSalesAllocations : BaseUploadTask<SalesAllocation>
	{
		#region ConstructorsSection

		public UploadSalesAllocations(): base("sales_allocations")
		{
			this.Name = "Import Sales Allocations";
			
			// Duplicate checking is on by default, so rerunning the same input skips records
			// already processed.
			this.PreventReprocessing = true;
		}

		#endregion

		#region MembersSection

		private CustomerLookupHelper _customerHelper;
		private SalesTransactionLookupHelper _transactionHelper;		

		#endregion

		#region PropertiesSection
		
		[Category("Import Settings"), DisplayName("Prevent Reprocessing"), Description("Prevent the same record being processed more than once.")]
		public bool PreventReprocessing { get; set; }		

		#endregion

		#region MethodsSection
		
		protected override void Initialise()
		{
			_customerHelper = new CustomerLookupHelper(this.Client);
			_transactionHelper = new SalesTransactionLookupHelper(this.Client);
		}

		protected override void Deinitialise()
		{
			_customerHelper = null;
			_transactionHelper = null;
		}

		/// <summary>
		/// A null or empty allocation_lines collection is rejected before any line is inspected.
		/// </summary>
		protected override bool PreValidateRecord(SalesAllocation record)
		{
			//Perform task validation
			var valid = true;

			//Check if the record already exists in the system and take the correct action
			if (this.PreventReprocessing)
			{
				if (this.IsDuplicate(record))
					valid = false;
			}

			//Check if the customer ID is set and if not try and pick it up from the object tree
			if (!record.customer_id.HasValue && String.IsNullOrEmpty(record.customer?.reference) && String.IsNullOrEmpty(record.customer?.external_id))
			{
				this.LogError(record, "A customer_id or customer/reference must be provided for the sales allocation.", "Error");
				valid = false;
			}

			//Check if the allocation lines collection is set
			if (record.allocation_lines == null || record.allocation_lines.Count == 0)
			{
				this.LogError(record, $"A collection of allocation_lines must be provided for the sales allocation.", "Error");
				valid = false;
			}
			else
			{
				//Determine if the total of the allocation lines == 0
				var lineTotal = record.allocation_lines.Sum(l => l.value_to_allocate);
				// Lines must balance, e.g. an invoice line of 100 and a payment line of -100 sum
				// to 0; 100 with -90 is rejected.
				if (lineTotal != 0)
				{
					this.LogError(record, $"The sum of the value_to_allocate across all allocation_lines must be 0.", "Error");
					valid = false;
				}
								
				//Check posted_tran and it's required properties
				foreach (var line in record.allocation_lines)
				{
					//Validate the transaction object
					if (!line.posted_tran_id.HasValue)
					{
						if (line.posted_tran == null || (line.posted_tran.id == null && line.posted_tran.urn == null && String.IsNullOrEmpty(line.posted_tran.reference) && String.IsNullOrEmpty(line.posted_tran.second_reference)))
						{
							this.LogError(record, "A posted_tran_id, posted_tran/urn, posted_tran/reference or posted_tran/second_reference must be provided for each allocation_line.", "Error");
							valid = false;
							// Stops at the first bad line, so only one line error is logged per
							// record.
							break;
						}
					}

					//Determine if value_to_allocate is NULL, if yes then throw the error message as this is mandatory
					if (line.value_to_allocate == null)
					{
						this.LogError(record, "A value_to_allocate must be provided for each allocation_line.", "Error");
						valid = false;
						break;
					}
				}
			}

			//Return the validation result
			return valid;
		}

		/// <summary>
		/// Each line is checked against the live transaction before anything is posted, and any
		/// rule breach throws, so no part of the allocation is sent.
		/// </summary>
		protected override bool ProcessRecord(ref SalesAllocation record)
		{
			//Find the customer
			if (!record.customer_id.HasValue)
				record.customer_id = _customerHelper.GetId(record.customer, true);

			//Determine if allocation line related Ids and other relevant business rules will be satisfied before posting.
			foreach (var l in record.allocation_lines)
			{
				//Ensure we have a posted tran id
				if (!l.posted_tran_id.HasValue)
					l.posted_tran_id = _transactionHelper.GetId(l.posted_tran, true);

				//Validate the transaction state and other rules before attempting to allocate
				var transaction = _transactionHelper.GetRecord(l.posted_tran_id, true);
				// Compared after the customer id has been resolved above, so this lookup must stay
				// before the loop.
				if (transaction.customer_id != record.customer_id)//Only allocate against the customer the transaction belongs to!
					throw new Exception($"The transaction with urn {transaction.urn} belongs to a different customer than the one specified for this allocation");
				if (transaction.document_outstanding_value == 0)//The transaction is fully allocated
				{
					// A zero value against a fully allocated transaction is allowed through.
					if (l.value_to_allocate != 0)//Allow a transaction with 0 outstanding value to still be allocated with a delta of 0
						throw new Exception($"The transaction with urn {transaction.urn} is fully allocated");
				}
				// With 150 outstanding, values from 0 to 150 are accepted; -10 or 160 throw.
				if (transaction.document_outstanding_value > 0 && (l.value_to_allocate < 0 || l.value_to_allocate > transaction.document_outstanding_value))//For positive transactions, only allow positive values up to the outstanding value on the transaction
					throw new Exception($"The value_to_allocate to the transaction with urn {transaction.urn} is invalid. It must be between 0 and {transaction.document_outstanding_value}");
				// With -150 outstanding, values from -150 to 0 are accepted; 10 or -160 throw.
				if (transaction.document_outstanding_value < 0 && (l.value_to_allocate > 0 || l.value_to_allocate < transaction.document_outstanding_value))//For negative transactions, only allow negative values up to the outstanding value on the transaction
					throw new Exception($"The value_to_allocate to the transaction with urn {transaction.urn} is invalid. It must be between 0 and {transaction.document_outstanding_value}");
			}

			//Create the sales allocation via the api
			this.Client.Post<TransactionResponse>("sales_allocations", record);

			//Return result
			return true;
		}
		
		#endregion

	}
}
