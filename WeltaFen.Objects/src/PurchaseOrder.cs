/*
 * Holds one purchase order for a supplier: header details, billing and delivery contacts, a
 * collection of line items, a carriage charge line and analysis codes. The constructor creates
 * every child object, so the computed properties can read items and carriage without creating them
 * first. ItemsNet, ItemsTax and ItemsTotal are recalculated from the items and carriage on each
 * read, while TotalNet, TotalTax and TotalGross are stored separately. TaxCodes gathers the
 * distinct tax codes used by the items and carriage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace WeltaFen.Objects
{
	[Serializable]
	public class PurchaseOrder : BaseObject
	{
		/// <summary>
		/// Starts as false rather than null, so an order that never sets this reads as not VAT
		/// inclusive, matching the property's description.
		/// </summary>
		private bool? _vatInclusive = false;
		private string _taxNumber = string.Empty;
		private string _supplierId;
		private string _purchaseOrderNumber;
		private string _supplierOrderNumber;
		private string _reference;
		private string _defaultWarehouse;
		private string _notes1;
		private string _notes2;
		private string _notes3;
		private string _currency;
		private string _accountReference;
		private string _takenBy;
		private string _consignmentNo;
		private string _globalNominalCode;
		private string _globalDetails;
		private short? _globalTaxCode;
		private string _bankAccount;
		private string _status;
		private string _paymentRef;
		private double? _settlementDiscount;
		private double? _foreignRate;
		private double? _paymentAmount;
		private string _globalDepartment;
		private short? _courier;
		private short? _settlementDays;
		private bool? _currencyUsed;
		private double? _netValueDiscount;
		private double? _netValueDiscountPercent;
		private DateTime? _purchaseOrderDate;
		private DateTime? _purchaseOrderRequestedDate;
		/// <summary>
		/// These initial instances are replaced by the constructor, which assigns new Contact and
		/// Item objects through the properties.
		/// </summary>
		private Contact _purchaseOrderAddress = new Contact();
		private Contact _purchaseOrderDeliveryAddress = new Contact();
		/// <summary>
		/// Created here without setting Type; the constructor later assigns Carriage through its
		/// setter, which is what marks it as a charge line.
		/// </summary>
		private Item _carriage = new Item();
		private PurchaseOrderType _purchaseOrderType;
		private string _custom1;
		private string _custom2;
		private string _custom3;

		public string SupplierId { get { return _supplierId; } set { _supplierId = value; } }

		public string PurchaseOrderNumber { get { return _purchaseOrderNumber; } set { _purchaseOrderNumber = value; } }

		public string SupplierOrderNumber { get { return _supplierOrderNumber; } set { _supplierOrderNumber = value; } }

		public string Reference { get { return _reference; } set { _reference = value; } }

		public string Notes1 { get { return _notes1; } set { _notes1 = value; } }

		public string Notes2 { get { return _notes2; } set { _notes2 = value; } }

		public string Notes3 { get { return _notes3; } set { _notes3 = value; } }

		public double? ForeignRate { get { return _foreignRate; } set { _foreignRate = value; } }

		public string Currency { get { return _currency; } set { _currency = value; } }

		public string AccountReference
		{
			get { return _accountReference; }
			// Stored upper-cased so references compare the same whatever case the caller used, for
			// example "abc01" becomes "ABC01"; null is kept as null.
			set { _accountReference = value != null ? value.ToUpper() : null; }
		}

		public bool? CurrencyUsed { get { return _currencyUsed; } set { _currencyUsed = value; } }
		[Category("Details")]
		[DisplayName("Vat Inclusive Order")]
		[Description("Indicate if item pricing on the Purchase Order includes VAT. Defaults to false.")]
		public virtual bool? VatInclusive { get { return _vatInclusive; } set { _vatInclusive = value; } }
		[Category("Discount")]
		[DisplayName("Net Value Discount")]
		[Description("Value of discount to apply for a Net Value Discount.")]
		public virtual double? NetValueDiscount { get { return _netValueDiscount; } set { _netValueDiscount = value; } }
		[Category("Discount")]
		[DisplayName("Net Value Discount (Percentage)")]
		[Description("Value of discount (As a percentage) to apply for a Net Value Discount.")]
		public virtual double? NetValueDiscountPercent { get { return _netValueDiscountPercent; } set { _netValueDiscountPercent = value; } }

		/// <summary>
		/// Gets or sets Tax Number of Purchase Order.
		/// </summary>
		[Category("Payment Details")]
		[DisplayName("Tax Number")]
		[Description("Tax number for order.")]
		public virtual string TaxNumber { get { return _taxNumber; } set { _taxNumber = value; } }

		/// <summary>
		/// Gets or sets date of order.
		/// </summary>
		public DateTime? PurchaseOrderDate { get { return _purchaseOrderDate; } set { _purchaseOrderDate = value; } }

		/// <summary>
		/// Gets or sets required date of order.
		/// </summary>
		public DateTime? PurchaseOrderRequestedDate { get { return _purchaseOrderRequestedDate; } set { _purchaseOrderRequestedDate = value; } }

		/// <summary>
		/// Gets or sets billing address of Purchase Order.
		/// </summary>
		public Contact PurchaseOrderAddress { get { return _purchaseOrderAddress; } set { _purchaseOrderAddress = value; } }

		/// <summary>
		/// Gets or sets delivery address of Purchase Order.
		/// </summary>
		public Contact PurchaseOrderDeliveryAddress { get { return _purchaseOrderDeliveryAddress; } set { _purchaseOrderDeliveryAddress = value; } }

		/// <summary>
		/// Gets or sets Purchase Order Items collection.
		/// </summary>
		public ItemCollection PurchaseOrderItems { get; set; }

		/// <summary>
		/// Gets the Net value of all Order Items in the Purchase Order.
		/// </summary>
		public double? ItemsNet
		{
			get
			{
				// Starts at 0, so an empty item collection gives 0. Each item must have TotalNet
				// set, because Value is read directly and throws on a null. For example, items of
				// 10.0 and 5.5 give 15.5.
				double? netTotal = 0;
				for (int i = 0; i < PurchaseOrderItems.Count; i++)
					netTotal += PurchaseOrderItems[i].TotalNet.Value;

				return netTotal;
			}
		}

		/// <summary>
		/// Gets the total of all the tax of the items in the Purchase Order
		/// </summary>
		public double? ItemsTax
		{
			get
			{
				// Follows the same pattern as ItemsNet: every item needs a TotalTax value, and an
				// empty collection yields 0.
				double? taxTotal = 0;
				for (int i = 0; i < PurchaseOrderItems.Count; i++)
					taxTotal += PurchaseOrderItems[i].TotalTax.Value;

				return taxTotal;
			}
		}

		/// <summary>
		/// Gets the grand total of all the order items including carriage.
		/// </summary>
		public double? ItemsTotal
		{
			get
			{
				// Adds carriage net and tax to the items' net and tax, so carriage must also have
				// both totals set. For example, items net 100, items tax 20, carriage net 10 and
				// carriage tax 2 give 132.
				double? itemsTotal = ItemsNet + ItemsTax;
				double carriageTotal = Carriage.TotalNet.Value;
				itemsTotal += carriageTotal;
				double carriageTax = Carriage.TotalTax.Value;

				return itemsTotal + carriageTax;
			}
		}

		/// <summary>
		/// Reads from the billing address and falls back to an empty string when that address is
		/// null.
		/// </summary>
		public string Company { get { if (PurchaseOrderAddress != null) return PurchaseOrderAddress.Company; return string.Empty; } }

		/// <summary>
		/// Returns the billing contact's FullName, or an empty string when there is no billing
		/// address.
		/// </summary>
		public string Name { get { if (PurchaseOrderAddress != null) return PurchaseOrderAddress.FullName; return string.Empty; } }

		/// <summary>
		/// Gets or sets Carriage item with set ItemType.ChargeLine.
		/// </summary>
        public Item Carriage { get
            {
                return _carriage;
            }
            set
            {
                // Keeps the caller's Item instance and then marks it as a charge line, so the
                // passed object itself is changed. The value must not be null, since Type is set
                // on it straight away.
                _carriage = value;
                _carriage.Type = ItemType.ChargeLine;
            }
        }
        #region Extra Fields

        public PurchaseOrderType PurchaseOrderType { get { return _purchaseOrderType; } set { _purchaseOrderType = value; } }

		public string TakenBy { get { return _takenBy; } set { _takenBy = value; } }

		public string ConsignmentNo { get { return _consignmentNo; } set { _consignmentNo = value; } }

		public short? Courier { get { return _courier; } set { _courier = value; } }

		public string CourierName { get; set; }

		public short? SettlementDays { get { return _settlementDays; } set { _settlementDays = value; } }

		public double? SettlementDiscount { get { return _settlementDiscount; } set { _settlementDiscount = value; } }

		public string GlobalNominalCode { get { return _globalNominalCode; } set { _globalNominalCode = value; } }

		public string GlobalDetails { get { return _globalDetails; } set { _globalDetails = value; } }

		private string _invoiceNumber;
		public string InvoiceNumber { get { return _invoiceNumber; } set { _invoiceNumber = value; } }

		public string DefaultWarehouse { get { return _defaultWarehouse; } set { _defaultWarehouse = value; } }

		private DateTime? _invoiceDate;
		public DateTime? InvoiceDate { get { return _invoiceDate; } set { _invoiceDate = value; } }

		private string _invoiceSecondReference;
		public string InvoiceSecondReference { get { return _invoiceSecondReference; } set { _invoiceSecondReference = value; } }

		/// <summary>
		/// Gets or sets Tax Code of Purchase Order.
		/// </summary>
		[Category("Footer Details")]
		[DisplayName("Global Tax Code")]
		[Description("Tax code to use for order.")]
		public virtual short? GlobalTaxCode { get { return _globalTaxCode; } set { _globalTaxCode = value; } }

		public string GlobalDepartment { get { return _globalDepartment; } set { _globalDepartment = value; } }

		public string PaymentRef { get { return _paymentRef; } set { _paymentRef = value; } }

		public double? PaymentAmount { get { return _paymentAmount; } set { _paymentAmount = value; } }

		public string BankAccount { get { return _bankAccount; } set { _bankAccount = value; } }
		/// <summary>
		/// Gets or sets Status of Purchase Order.
		/// </summary>
		[DisplayName("Status")]
		[Description("Current status of the order.")]
		public virtual string Status { get { return _status; } set { _status = value; } }

		#endregion

		/// <summary>
		/// Gets or sets Analysis Code collection of Purchase Order.
		/// </summary>
		[Category("Defaults")]
		[DisplayName("Analysis Codes")]
		[Description("Analysis codes collection of the Purchase Order.")]
		public AnalysisCodeCollection AnalysisCodes { get; set; }

		public string GoodsNoteReference { get; set; }

		public DateTime? GoodsNoteDate { get; set; }

		public string GoodsNoteNarrative { get; set; }


		public virtual string Custom1 { get { return _custom1; } set { _custom1 = value; } }
		public virtual string Custom2 { get { return _custom2; } set { _custom2 = value; } }
		public virtual string Custom3 { get { return _custom3; } set { _custom3 = value; } }

		/// <summary>
		/// Plain stored values that are not derived from the items; they are not refreshed when
		/// items or carriage change, unlike ItemsNet, ItemsTax and ItemsTotal.
		/// </summary>
		public double? TotalNet { get; set; }

		public double? TotalTax { get; set; }

		public double? TotalGross { get; set; }

		public Notify Notify { get; set; }

		/// <summary>
		/// Serializers that follow the ShouldSerialize naming pattern call this and leave Notify
		/// out of the output when it is null.
		/// </summary>
		public bool ShouldSerializeNotify() { return this.Notify != null; }
		/// <summary>
		/// Assigns every child object so a new order is immediately usable: the item collection
		/// that the totals iterate over, and Carriage through its setter so it is marked as a
		/// charge line.
		/// </summary>
		public PurchaseOrder()
		{
			PurchaseOrderAddress = new Contact();
			PurchaseOrderDeliveryAddress = new Contact();
			PurchaseOrderItems = new ItemCollection();
			Carriage = new Item();
			AnalysisCodes = new AnalysisCodeCollection();
		}

		public IEnumerable<int> TaxCodes
		{
			get
			{
				// Codes are added in item order, followed by carriage. Items or carriage without a
				// tax code are skipped.
				var ret = new List<int>();
				if (PurchaseOrderItems != null)
				{
					foreach (Item itm in PurchaseOrderItems)
					{
						if (itm.TaxCode.HasValue)
						{
							ret.Add(itm.TaxCode.Value);
						}
					}
				}

				// Guards against Carriage being null. The setter itself does not allow a null
				// value, so this only matters if _carriage is left null by some other path.
				if (Carriage != null)
				{
					if (Carriage.TaxCode.HasValue)
					{
						ret.Add(Carriage.TaxCode.Value);
					}
				}

				// Removes repeats while keeping the first-seen order. For example, items with
				// codes 1, 1 and 2 plus carriage code 1 give 1, 2.
				return ret.Distinct();
			}
		}
	}
}
