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
    /// Task that creates sales orders, resolving customer, line product, tax code, warehouse and
    /// delivery country ids before posting.
    /// </summary>
    [Task("Import Sales Orders", "Workflow")]
	[HelpLink("sage-200-online/import-sales-orders.html")]
	public class UploadSalesOrders : BaseUploadTask<SalesOrder>
	{
		#region ConstructorsSection

		public UploadSalesOrders() : base("sales_orders")
		{
			this.Name = "Import Sales Orders";
			
			// Duplicate checking is on by default, so rerunning the same input skips records
			// already processed.
			this.PreventReprocessing = true;
		}

		#endregion

		#region MembersSection

		private CountryCodeLookupHelper _countryCodeHelper;
		private CustomerLookupHelper _customerHelper;
		private ProductLookupHelper _productHelper;
		private TaxCodeLookupHelper _taxCodeHelper;
		private WarehouseLookupHelper _warehouseHelper;		

		#endregion

		#region PropertiesSection
		
		[Category("Import Settings"), DisplayName("Prevent Reprocessing"), Description("Prevent the same record being processed more than once.")]
		public bool PreventReprocessing { get; set; }
		
		#endregion

		#region MethodsSection
		
		protected override void Initialise()
		{
			_countryCodeHelper = new CountryCodeLookupHelper(this.Client);
			_customerHelper = new CustomerLookupHelper(this.Client);
			_productHelper = new ProductLookupHelper(this.Client);
			_taxCodeHelper = new TaxCodeLookupHelper(this.Client);
			_warehouseHelper = new WarehouseLookupHelper(this.Client);
		}

		protected override void Deinitialise()
		{
			_countryCodeHelper = null;
			_customerHelper = null;
			_productHelper = null;
			_taxCodeHelper = null;
		}

		/// <summary>
		/// Every check runs even after one fails, so all problems with a record are logged
		/// together.
		/// </summary>
		protected override bool PreValidateRecord(SalesOrder record)
		{
			//Perform task validation
			var valid = true;

			//Check if the record already exists in the system and take the correct action
			if (this.PreventReprocessing)
			{
				if (this.IsDuplicate(record))
					valid = false;
			}
			
			//Check if the ID and document_no are already set (Prevent updates from this task due to complexity)
			if (record.id.HasValue || !String.IsNullOrEmpty(record.document_no))
			{
				this.LogError(record, $"You cannot update existing sales orders. If you did not intend to update an existing order, please remove the id and document_no elements from the XML.", "Error");
				valid = false;
			}

			//Check if the customer ID is set and if not try and pick it up from the object tree
			if (!record.customer_id.HasValue && String.IsNullOrEmpty(record.customer?.reference) && String.IsNullOrEmpty(record.customer?.external_id))
			{
				this.LogError(record, "A customer_id or customer/reference must be provided for the sales order.", "Error");
				valid = false;
			}

			//Return the validation result
			return valid;
		}

		protected override bool ProcessRecord(ref SalesOrder record)
		{
			//Get relational record IDs						
			if (!record.customer_id.HasValue && record.customer != null)
				record.customer_id = _customerHelper.GetId(record.customer, true);

			//Get the product and tax code IDs on the lines (only when line level fields are not populated)
			foreach (var l in record.lines)
			{
				// A line with no type is treated as a standard line, so it then needs a product.
				if (!l.line_type.HasValue)
					l.line_type = OrderReturnLineTypeEnum.EnumLineTypeStandard;
				// Only standard lines get a product lookup; other line types are posted without
				// one.
				if (l.line_type == OrderReturnLineTypeEnum.EnumLineTypeStandard)
				{
					if (!l.product_id.HasValue)
						l.product_id = _productHelper.GetId(l.product, true);
				}
				// Tax code and warehouse are resolved for every line type.
				if (!l.tax_code_id.HasValue)
					l.tax_code_id = _taxCodeHelper.GetId(l.tax_code, true);
				if (!l.warehouse_id.HasValue)
					l.warehouse_id = _warehouseHelper.GetId(l.warehouse, true);
			}

			//Get the country code ids
			if (record.delivery_address != null)
			{
				// The country lookup runs only when a delivery address is present.
				if (!record.delivery_address.address_country_code_id.HasValue)
					record.delivery_address.address_country_code_id = _countryCodeHelper.GetId(record.delivery_address.address_country_code, true);
			}

			//Attempt to import
			record = this.Client.Post<SalesOrder>("sop_orders", record);

			//Return result
			return true;
		}

		/// <summary>
		/// Prefers document_no, then customer_document_no, then the base identifier.
		/// </summary>
		protected override string GetFriendlyRecordIdentifier(SalesOrder record)
		{
			if (!String.IsNullOrEmpty(record.document_no)) 
				return $"sales order with document_no '{record.document_no}'";
			
			if (!String.IsNullOrEmpty(record.customer_document_no)) 
				return $"sales order with customer_document_no '{record.customer_document_no}'";
			
			return base.GetFriendlyRecordIdentifier(record);
		}
		
		#endregion

	}
}
