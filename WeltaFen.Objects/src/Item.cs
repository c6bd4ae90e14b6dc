using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace WeltaFen.Objects
{
	/// <summary>
	/// An Item is one of the different entities that make up the system.
	/// Objects of this type are used to carry all the fine details on any
	/// product or service that you sell or buy. Not only is this the place
	/// to keep information on how much the product should cost, it can also
	/// describe sizes, shelf life and where in the warehouse it should go etc etc...
	/// </summary>
	/// <remarks>
	/// Examples of a Items are:
	/// <list type="bullet">
	///		<item>
	///			<term>A product you sell</term>
	///			<description>"We make one of those.  These are price and it looks like that" </description>
	///		</item>
	///		<item>
	///			<term>A product you use, such as a forklift</term>
	///			<description>"Recognise this?  That’s the machine we sell" </description>
	///		</item>
	///		<item>
	///			<term>A service, such as plumbing</term>
	///			<description>"Need a plumber?  £88 an hour!" </description>
	///		</item>
	///	</list>
	/// </remarks>

	[Serializable]
	[ComVisible(true)]
	public class Item : BaseObject
	{
		/// <summary>
		/// XML attribute form of AllowOverReceiptSetting. Text that bool.TryParse rejects leaves
		/// the setting unchanged rather than failing deserialisation, and a null setting writes no
		/// attribute.
		/// </summary>
		[XmlAttribute("AllowOverReceipt")]
		public string AllowOverReceiptAttribute
		{
			get { return (AllowOverReceiptSetting != null) ? AllowOverReceiptSetting.ToString() : null; }
			set
			{
				bool result;

				// Accepts "True" or "False" in any case; anything else, including null, is
				// ignored.
				if (!bool.TryParse(value, out result))
					return;

				AllowOverReceiptSetting = result;
			}
		}

		/// <summary>
		/// Null means the value was never supplied, which is kept apart from an explicit false.
		/// </summary>
		[XmlIgnore]
		public bool? AllowOverReceiptSetting { get; set; }

		/// <summary>
		/// Reads as false unless the setting was explicitly true.
		/// </summary>
		[XmlIgnore]
		public bool AllowOverReceipt => AllowOverReceiptSetting.HasValue && AllowOverReceiptSetting.Value;

		/// <summary>
		/// A unique code devised by you that is used to identify the item within 
		/// the system.  <b>This value is mandatory</b> as the Connect interface 
		/// used this first to try and identify a Item record.
		/// </summary>
		public virtual string Sku
		{
			// Never returns null, so callers can compare or trim the code without a null check.
			get { return (_sku == null) ? string.Empty : _sku; }
			set { _sku = value; }
		} 

		/// <summary>
		/// A name identifying the Item.
		/// </summary>
		public virtual string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// This field is typically used to indicate what the Item is or what it is generally used for.
		/// For example, 'A Widget' or 'Supplier Discount'.
		/// </summary>
		public virtual string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		/// <summary>
		/// This field is used to capture more details about the Item.
		/// </summary>
		public virtual string Details
		{
			get { return _details; }
			set { _details = value; }
		}

		/// <summary>
		/// This field is used to capture the second reference of the Item.
		/// </summary>
		public virtual string SecondReference
		{
			get { return _secondReference; }
			set { _secondReference = value; }
		}

		/// <summary>
		/// A free text field that can be used for various purposes, such as 
		/// a reminder, card message etc...
		/// </summary>
		public virtual string Comments
		{
			get { return _comments; }
			set { _comments = value; }
		}

		/// <summary>
		/// What unit you may sell the product as.  e.g. Each, Ream, Litre.
		/// </summary>
		public virtual string UnitOfSale
		{
			get { return _unitOfSale; }
			set { _unitOfSale = value; }
		}

		/// <summary>
		/// Does the item have a variable selling price.  e.g. Each, 100s, 1000s.
		/// The default is 'Each' which means there is no variance between the
		/// cost per item sold.
		/// </summary>
		public virtual string PricingUnit
		{
			get { return _pricingUnit; }
			set { _pricingUnit = value; }
		}

		/// <summary>
		/// The sequence of the item when printed.
		/// </summary>
		public int? PrintSequenceNumber { get; set; }

		/// <summary>
		/// The quantity of item ordered.
		/// </summary>
		public virtual double? QtyOrdered
		{
			get
			{
				var qtyOrdered = _qtyOrdered;

				if (!qtyOrdered.HasValue) return null;
				return qtyOrdered;
			}
			set { _qtyOrdered = value; }
		}

		/// <summary>
		/// Gets or sets the price of 1 unit of the item/product.
		/// </summary>
		public virtual double? UnitPrice
		{
			get
			{
				var unitPrice = _unitPrice;

				if (!unitPrice.HasValue) return null;
				return unitPrice;
			}
			set { _unitPrice = value; }
		}

		/// <summary>
		/// Gets or sets the money amount of a discount.
		/// </summary>
		public virtual double? UnitDiscountAmount
		{
			get
			{
				var unitDiscountAmount = _unitDiscountAmount;

				if (!unitDiscountAmount.HasValue) return null;
				return unitDiscountAmount;
			}
			set { _unitDiscountAmount = value; }
		}

		/// <summary>
		/// Gets or sets the percentage value of a discount.
		/// </summary>
		public virtual double? UnitDiscountPercentage
		{
			get
			{
				var unitDiscountPercentage = _unitDiscountPercentage;

				if (!unitDiscountPercentage.HasValue) return null;
				return unitDiscountPercentage;
			}
			set { _unitDiscountPercentage = value; }
		}

		/// <summary>
		/// Held as decimal, unlike UnitPrice, so mixing the two in arithmetic needs an explicit
		/// conversion.
		/// </summary>
		public decimal? UnitCost { get; set; }

		/// <summary>
		/// A field used to reference an external source, such as purchase order number.
		/// </summary>
		public virtual string Reference
		{
			get { return _reference; }
			set { _reference = value; }
		}

		/// <summary>
		/// The rate as a percentage used to calculate the taxation amount.
		/// </summary>
		public virtual double? TaxRate
		{
			get
			{
				var taxRate = _taxRate;

				if (!taxRate.HasValue) return null;
				return taxRate;
			}
			set { _taxRate = value; }
		}

		/// <summary>
		/// The analysis1 field.
		/// </summary>
		public string Analysis1
		{
			get { return _analysis1; }
			set { _analysis1 = value; }
		}

		/// <summary>
		/// The analysis2 field.
		/// </summary>
		public string Analysis2
		{
			get { return _analysis2; }
			set { _analysis2 = value; }
		}

		/// <summary>
		/// The analysis3 field.
		/// </summary>
		public string Analysis3
		{
			get { return _analysis3; }
			set { _analysis3 = value; }
		}

		/// <summary>
		/// Gets or sets the analysis codes.
		/// </summary>
		/// <value>The analysis codes.</value>
		[Category("Defaults")]
		[DisplayName("Analysis Codes")]
		[Description("Analysis codes collection of the Sales Order Item.")]
		public AnalysisCodeCollection AnalysisCodes { get; set; }

		/// <summary>
		/// Gets or sets the batch.
		/// </summary>
		/// <value>The batch number.</value>
		[Category("Misc")]
		[DisplayName("Batches")]
		[Description("Batch collection for the item.")]
		public Batches Batches { get; set; }

		/// <summary>
		/// A field used to reference the project.
		/// </summary>
		public virtual string ProjectRef
		{
			get { return _projectRef; }
			set { _projectRef = value; }
		}

		/// <summary>
		/// A field used to reference the project item.
		/// </summary>
		public virtual string ProjectItem
		{
			get { return _projectItem; }
			set { _projectItem = value; }
		}

		/// <summary>
		/// A field used to reference the project cost item.
		/// </summary>
		public virtual string ProjectCostItem
		{
			get { return _projectCostItem; }
			set { _projectCostItem = value; }
		}

		/// <summary>
		/// The net value of the items.
		/// </summary>
		public virtual double? TotalNet
		{
			// A stored zero counts as unset, so a real zero net total is always recalculated from
			// quantity, price and discount. Reading this can also overwrite UnitDiscountAmount,
			// through CalculateTotalNet.
			get
			{
				if (!_totalNet.HasValue || _totalNet.Value == 0)
					_totalNet = CalculateTotalNet(2);

				// Safe to dereference because CalculateTotalNet always returns a value.
				return _totalNet.Value;
			}
			set { _totalNet = value; }
		}

		/// <summary>
		/// The total tax value of the item.
		/// </summary>
		public virtual double? TotalTax
		{
			get
			{
				// Reading the tax total writes a zero tax rate into the field when none was set.
				_taxRate = _taxRate ?? 0;

				// A stored zero counts as unset, and tax is only derived for a positive net. For
				// example, a net of 100 at a rate of 20 gives round(100 × 1.2 − 100, 2) = 20.00.
				if ((_totalTax == null || _totalTax == 0) && TotalNet > 0)
					return Math.Round(((double)TotalNet * (1 + (double)TaxRate / 100)) - (double)TotalNet, 2, MidpointRounding.AwayFromZero);

				// A supplied tax is rounded to 2 places, half away from zero, and a missing tax
				// with no positive net reads as 0.
				return !_totalTax.HasValue ? 0 : Math.Round((double)_totalTax, 2, MidpointRounding.AwayFromZero);
			}
			set { _totalTax = value; }
		}

		/// <summary>
		/// The VAT tax code for the taxation of the item.  This is one of the
		/// numbers in the validTaxcodes list ie: 0, 1, 2.  Typically this should
		/// only ever be ZERO(0), STANDARD(1) or REDUCED(2).
		/// </summary>
		public virtual int? TaxCode
		{
			get
			{
				var taxCode = _taxCode;

				if (!taxCode.HasValue) return null;
				return taxCode;
			}
			set { _taxCode = value; }
		}

		/// <summary>
		/// The nominal to post all income to in the ledger.
		/// </summary>
		public virtual string NominalCode
		{
			get { return _nominalCode; }
			set { _nominalCode = value; }
		}

		/// <summary>
		/// The cost centre to post all income to in the ledger.
		/// </summary>
		public virtual string CostCentre
		{
			get { return _costCentre; }
			set { _costCentre = value; }
		}

		/// <summary>
		/// The department to post all income to in the ledger.
		/// </summary>
		public virtual string Department
		{
			get { return _department; }
			set { _department = value; }
		}

		/// <summary>
		/// The fund to post all income to in the ledger.
		/// </summary>
		public virtual string Fund
		{
			get { return _fund == null ? null : _fund; }
			set { _fund = value; }
		}

		/// <summary>
		/// Text used to enhance the description of what actually has been sold.
		/// </summary>
		public virtual string Text
		{
			get { return _text; }
			set { _text = value; }
		}

		/// <summary>
		/// Gets or sets the location, which must be a valid location reference on the target system.
		/// </summary>
		/// <value>The location.</value>
		public virtual string Location
		{
			get { return _location; }
			set { _location = value; }
		}

		public string Bin { get; set; }

		public virtual string Barcode
		{
			get { return _barcode; }
			set { _barcode = value; }
		}

		/// <summary>
		/// The type of item eg: Normal, Component, FreeIssue, FreeIssueComponent.
		/// </summary>
		public virtual ItemType Type
		{
			get { return _type; }
			set { _type = value; }
		}

		/// <summary>
		/// This is the webservices confirmation method for the SalesOrderItem
		/// and PurchaseOrderItem.
		/// </summary>
		public virtual ConfirmationMethod? Confirmation
		{
			get { return _confirmation; }
			set { _confirmation = value; }
		}

		/// <summary>
		/// The quantity of the item allocated.
		/// </summary>
		/// <remarks>
		/// This property is typically used on Sales and Purchase Orders.
		/// </remarks>
		public virtual double? QtyAllocated
		{
			get
			{
				var qtyAllocated = _qtyAllocated;

				if (!qtyAllocated.HasValue) return null;
				return qtyAllocated;
			}
			set { _qtyAllocated = value; }
		}

		/// <summary>
		/// The quantity of the item despatched.
		/// </summary>
		public virtual double? QtyDespatched
		{
			get
			{
				var qtyDespatched = _qtyDespatched;

				if (!qtyDespatched.HasValue) return null;
				return qtyDespatched;
			}
			set { _qtyDespatched = value; }
		}

		/// <summary>
		/// The quantity of items received on the reference order.
		/// </summary>
		public virtual double? QtyReceived
		{
			get
			{
				var qtyReceived = _qtyReceived;

				if (!qtyReceived.HasValue) return null;
				return qtyReceived;
			}
			set { _qtyReceived = value; }
		}

		/// <summary>
		/// The quantity of items invoiced.  This property is typically used on
		/// a <seealso cref="SalesOrderItem" />
		/// </summary>
		public virtual double? QtyInvoiced
		{
			get
			{
				var qtyInvoiced = _qtyInvoiced;

				if (!qtyInvoiced.HasValue) return null;
				return qtyInvoiced;
			}
			set { _qtyInvoiced = value; }
		}

		/// <summary>
		/// These requested movement quantities are decimal, while the recorded Qty* values are
		/// double.
		/// </summary>
		public decimal? QtyToAllocate { get; set; }
		public decimal? QtyToAmendAllocate { get; set; }
		public decimal? QtyToDespatch { get; set; }
		public decimal? QtyToAmendDespatch { get; set; }
		public decimal? QtyToReturn { get; set; }
		public decimal? QtyToAmendReturn { get; set; }
		public decimal? QtyToReceive { get; set; }
		public decimal? QtyToAmendReceive { get; set; }

		/// <summary>
		/// The status of the item eg Allocated/Despatched and
		/// Ordered/Despatched etc.
		/// </summary>
		public virtual string Status
		{
			get { return _status; }
			set { _status = value; }
		}

		/// <summary>
		/// Gets or sets the fulfilment method of the item, to be Collect, Drop or Delivered.
		/// </summary>
		/// <value>
		/// The fulfilment method.
		/// </value>
		public virtual string FulfilmentMethod
		{
			get { return _fulfilmentMethod; }
			set { _fulfilmentMethod = value; }
		}

		/// <summary>
		/// Gets or sets the promised delivery date.
		/// </summary>
		/// <value>
		/// The promised delivery date.
		/// </value>
		public virtual DateTime? PromisedDeliveryDate
		{
			get { return _promisedDeliveryDate; }
			set { _promisedDeliveryDate = value; }
		}

		/// <summary>
		/// Gets or sets the requested delivery date.
		/// </summary>
		/// <value>
		/// The requested delivery date.
		/// </value>
		public virtual DateTime? RequestedDeliveryDate
		{
			get { return _requestedDeliveryDate; }
			set { _requestedDeliveryDate = value; }
		}

		/// <summary>
		/// Gets or sets the requested delivery dates.
		/// </summary>
		/// <value>
		/// The requested delivery dates.
		/// </value>
		public virtual RequestedDeliveryDates RequestedDeliveryDates { get; set; }

		/// <summary>
		/// The is negative line value.
		/// </summary>
		public bool? IsNegativeLine { get; set; }

		/// <summary>
		/// Shows the on docs value.
		/// </summary>
		public bool? ShowOnDocs { get; set; }

		/// <summary>
		/// Whether the item is shown on the picking list.
		/// </summary>
		public bool? ShowOnPickingList { get; set; }

		/// <summary>
		/// Written to XML only when it is non-empty, so an empty string and null serialise the same
		/// way.
		/// </summary>
		public string PurchaseOrderNumber { get; set; }

		public bool ShouldSerializePurchaseOrderNumber() => !string.IsNullOrEmpty(PurchaseOrderNumber);

		public Contact DirectDeliveryAddress { get; set; }

		/// <summary>
		/// Calculates the item net price.
		/// </summary>
		public void CalculateNetPrice()
		{
			// Turns a tax-inclusive price into a net price. For example, 120 at a rate of 20
			// becomes 120 / 120 × 100 = 100. Calling it twice strips the tax twice.
			if (UnitPrice != null && TaxRate != null)
			{
				UnitPrice = ((double)UnitPrice / (double)(100 + TaxRate)) * 100;
				// Clears the cached totals so the next read recalculates them from the new price.
				_totalTax = _totalNet = null;
			}
		}

		/// <summary>
		/// Calculates the base price given a foreign rate.
		/// </summary>
		/// <param name="foreignRate">The foreign rate.</param>
		public void CalculateBasePrice(double foreignRate)
		{
			if (UnitPrice != null)
			{
				// Divides by the rate, so a rate of 0 gives infinity and a rate of 1 leaves the
				// price unchanged.
				UnitPrice = ((double)UnitPrice / foreignRate);
				_totalTax = _totalNet = null;
			}

			if (UnitDiscountAmount != null)
			{
				// The discount amount is converted at the same rate so that it stays consistent
				// with the price.
				UnitDiscountAmount = ((double)UnitDiscountAmount / foreignRate);
				_totalTax = _totalNet = null;
			}
		}

		/// <summary>
		/// Net is (price − discount amount) × quantity, rounded half away from zero. A missing
		/// quantity or price counts as 0.
		/// </summary>
		public double CalculateTotalNet(int decimalPlaces)
		{
			var quantity = _qtyOrdered ?? 0;
			var unitPrice = _unitPrice ?? 0;

			// A positive percentage overwrites any stored discount amount. For example, 10% of
			// 25.00 sets the amount to 2.5000, which is rounded to 4 places.
			if (_unitDiscountPercentage != null && _unitDiscountPercentage.Value > 0)
			{
				UnitDiscountAmount = Math.Round((unitPrice / 100) * _unitDiscountPercentage.Value, 4, MidpointRounding.AwayFromZero);
			}

			// Zero or negative discount amounts are ignored. The discount is not capped, so a line
			// can come out negative.
			if (_unitDiscountAmount != null && _unitDiscountAmount > 0)
				unitPrice -= _unitDiscountAmount.Value;
			// For example, (25.00 − 2.50) × 3 = 67.50.
			return Math.Round(unitPrice * quantity, decimalPlaces, MidpointRounding.AwayFromZero);
		}

		/// <summary>
		/// Gets or sets the weight of the item.
		/// </summary>
		/// <value>The weight of the item.</value>
		public double? UnitWeight { get; set; }

		/// <summary>
		/// Returns true if the unit weight should be serialized.
		/// This in turn checks the value of the UnitWeight property.
		/// </summary>
		/// <returns>bool</returns>
		public bool ShouldSerializeUnitWeight() => UnitWeight != null;

		/// <summary>
		/// Gets or sets if we should set the item's code
		/// </summary>
		/// <value>The item's code check.</value>
		[XmlIgnore]
		public bool? ShouldSetCode { get; set; }

		/// <summary>
		/// Gets or sets if we should set the description
		/// </summary>
		/// <value>The item's description check.</value>
		[XmlIgnore]
		public bool? ShouldSetDescription { get; set; }

		/// <summary>
		/// Gets or sets if we should set the warehouse
		/// </summary>
		/// <value>The warehouse check.</value>
		[XmlIgnore]
		public bool? ShouldSetWarehouse { get; set; }

		/// <summary>
		/// Gets or sets if we should set the item's fulfilment method
		/// </summary>
		/// <value>The item's fulfilment method check.</value>
		[XmlIgnore]
		public bool? ShouldSetFulfilmentMethod { get; set; }

		/// <summary>
		/// Gets or sets if we should set the item's unit of sale
		/// </summary>
		/// <value>The item's unit of sale check.</value>
		[XmlIgnore]
		public bool? ShouldSetUnitOfSale { get; set; }

		[XmlIgnore]
		public bool? ShouldSetPricingUnit { get; set; }

		/// <summary>
		/// Gets or sets if we should set the item discount
		/// </summary>
		/// <value>The item's unit discount check.</value>
		[XmlIgnore]
		public bool? ShouldSetDiscount { get; set; }

		/// <summary>
		/// Gets or sets if we should set the item quantity
		/// </summary>
		/// <value>The item's quantity check.</value>
		[XmlIgnore]
		public bool? ShouldSetQuantity { get; set; }

		/// <summary>
		/// Gets or sets if we should set the item allocation quantity
		/// </summary>
		/// <value>The item's allocation quantity check.</value>
		[XmlIgnore]
		public bool? ShouldSetAllocationQuantity { get; set; }

		/// <summary>
		/// Gets or sets if we should set the item unit price
		/// </summary>
		/// <value>The item's unit price check.</value>
		[XmlIgnore]
		public bool? ShouldSetUnitPrice { get; set; }

		/// <summary>
		/// Gets or sets if we should set the item unit cost
		/// </summary>
		/// <value>The item's unit cost check.</value>
		[XmlIgnore]
		public bool? ShouldSetUnitCost { get; set; }

		/// <summary>
		/// Gets or sets if we should set the item tax code
		/// </summary>
		/// <value>The item's tax code check.</value>
		[XmlIgnore]
		public bool? ShouldSetTaxCode { get; set; }

		/// <summary>
		/// Gets or sets if we should set the item nominal code
		/// </summary>
		/// <value>The item's nominal code check.</value>
		[XmlIgnore]
		public bool? ShouldSetNominalCode { get; set; }

		/// <summary>
		/// Gets or sets if we should set the item requested delivery date
		/// </summary>
		/// <value>The item's requested delivery date check.</value>
		[XmlIgnore]
		public bool? ShouldSetRequestedDeliveryDate { get; set; }

		/// <summary>
		/// Gets or sets if we should set the item promised delivery date.
		/// </summary>
		/// <value>
		/// The item's promised delivery date check.
		/// </value>
		[XmlIgnore]
		public bool? ShouldSetPromisedDeliveryDate { get; set; }

		/// <summary>
		/// Turns on every ShouldSet flag, so each field below is written by the consumer of these
		/// flags.
		/// </summary>
		public void ShouldSetAllSage200SalesOrderItemFields()
		{
			ShouldSetCode = true;
			ShouldSetDescription = true;
			ShouldSetWarehouse = true;
			ShouldSetFulfilmentMethod = true;
			ShouldSetUnitOfSale = true;
			ShouldSetPricingUnit = true;
			ShouldSetDiscount = true;
			ShouldSetQuantity = true;
			ShouldSetAllocationQuantity = true;
			ShouldSetUnitPrice = true;
			ShouldSetUnitCost = true;
			ShouldSetTaxCode = true;
			ShouldSetNominalCode = true;
			ShouldSetRequestedDeliveryDate = true;
			ShouldSetPromisedDeliveryDate = true;
		}

		/// <summary>
		/// True when any field settable only at creation is flagged. A null flag counts as not set.
		/// </summary>
		[XmlIgnore]
		public bool IsSettingCreateFields => (ShouldSetCode ?? false) ||
		                                       (ShouldSetUnitOfSale ?? false) ||
		                                       (ShouldSetPricingUnit ?? false);

		/// <summary>
		/// Lists the flagged create-time fields for messages, for example "Code, Selling unit". It
		/// is empty when none are flagged.
		/// </summary>
		public string GetSpecifiedCreateFields()
		{
			var valuesSet = new System.Collections.Generic.List<string>();
			if (ShouldSetCode == true)
			{
				valuesSet.Add("Code");
			}
			if (ShouldSetUnitOfSale == true)
			{
				valuesSet.Add("Selling unit");
			}
			if (ShouldSetPricingUnit == true)
			{
				valuesSet.Add("Selling price unit");
			}
			return string.Join(", ", valuesSet);
		}

		/// <summary>
		/// A superset of IsSettingCreateFields, so anything blocked at creation is also blocked
		/// before despatch.
		/// </summary>
		[XmlIgnore]
		public bool IsSettingUpdateBeforeDespatchFields => IsSettingCreateFields ||
		                                                     (ShouldSetDescription ?? false) ||
		                                                     (ShouldSetWarehouse ?? false) ||
		                                                     (ShouldSetFulfilmentMethod ?? false);

		public string GetSpecifiedUpdateBeforeDespatchFields()
		{
			var valuesSet = new System.Collections.Generic.List<string>();
			// Nests the create-field text so that the list is cumulative.
			if (IsSettingCreateFields)
			{
				valuesSet.Add(GetSpecifiedCreateFields());
			}
			if (ShouldSetDescription == true)
			{
				valuesSet.Add("Item Description");
			}
			if (ShouldSetWarehouse == true)
			{
				valuesSet.Add("Warehouse");
			}
			if (ShouldSetFulfilmentMethod == true)
			{
				valuesSet.Add("Fulfilment");
			}
			return string.Join(", ", valuesSet);
		}

		/// <summary>
		/// A superset of the despatch check, which gives nested stages: create, then before
		/// despatch, then before invoice.
		/// </summary>
		[XmlIgnore]
		public bool IsSettingUpdateBeforeInvoiceFields => IsSettingUpdateBeforeDespatchFields ||
		                                                    (ShouldSetDiscount ?? false) ||
		                                                    (ShouldSetUnitPrice ?? false) ||
		                                                    (ShouldSetUnitCost ?? false) ||
		                                                    (ShouldSetTaxCode ?? false) ||
		                                                    (ShouldSetNominalCode ?? false);

		public string GetSpecifiedUpdateBeforeInvoiceFields()
		{
			var valuesSet = new System.Collections.Generic.List<string>();
			// Includes the earlier stages' names, so the list reads cumulatively.
			if (IsSettingUpdateBeforeDespatchFields)
			{
				valuesSet.Add(GetSpecifiedUpdateBeforeDespatchFields());
			}
			if (ShouldSetDiscount == true)
			{
				valuesSet.Add("Unit discount");
			}
			if (ShouldSetUnitPrice == true)
			{
				valuesSet.Add("Unit price");
			}
			if (ShouldSetUnitCost == true)
			{
				valuesSet.Add("Unit cost");
			}
			if (ShouldSetTaxCode == true)
			{
				valuesSet.Add("VAT rate");
			}
			if (ShouldSetNominalCode == true)
			{
				valuesSet.Add("Nominal Code");
			}
			return string.Join(", ", valuesSet);
		}

		/// <summary>
		/// Constructor method.
		/// </summary>
		public Item()
		{
			// Both collections start non-null so callers can add to them without a null check.
			Batches = new Batches();
			AnalysisCodes = new AnalysisCodeCollection();
		}

		private string _sku;
		private string _name;
		private string _description;
		private string _details;
		private string _comments;
		private string _reference;
		private string _nominalCode;
		private string _costCentre;
		private string _fund;
		private string _unitOfSale;
		private string _pricingUnit;
		private string _status;
		private string _text;
		private string _location;
		private string _barcode;
		private string _department;
		private int? _taxCode;
		private double? _qtyOrdered;
		private double? _qtyAllocated;
		private double? _qtyDespatched;
		private double? _qtyReceived;
		private double? _qtyInvoiced;
		private double? _taxRate;
		private double? _totalNet;
		private double? _totalTax;
		private double? _unitPrice;
		private double? _unitDiscountAmount;
		private double? _unitDiscountPercentage;
		private string _secondReference;
		private string _analysis1;
		private string _analysis2;
		private string _analysis3;
		private ItemType _type;
		private ConfirmationMethod? _confirmation;
		private string _projectRef;
		private string _projectItem;
		private string _projectCostItem;
		private string _fulfilmentMethod;
		private DateTime? _promisedDeliveryDate;
		private DateTime? _requestedDeliveryDate;
	}
}
