/*
 * Holds the header, address, payment, discount and footer values of a sales order, together with
 * its item lines, despatch notes and analysis codes, as a plain data object read by both the XML
 * serializer and component-model property editors. Most members are pass-through properties over
 * private fields, and the Category, DisplayName and Description attributes only shape how an
 * editor groups and labels them. A few members compute their value on each read: ItemsNet and
 * ItemsTax sum the item lines, ItemsTotal adds the carriage line to those sums, and TaxCodes
 * gathers the distinct tax codes of lines and carriage. The ShouldSerialize methods let
 * XmlSerializer drop optional elements that hold no value. IgnoreCustomerOnHold is a write-only
 * input that feeds CustomerOnHoldProcess.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaFen.Objects.TypeConverters;
using System.ComponentModel;
using System.Xml.Serialization;

namespace WeltaFen.Objects
{
    /// <summary>
    /// An order object that represents a Sales Order.
    /// </summary>
    [Serializable]
	public class SalesOrder : BaseObject
    {
        /// <summary>
        /// These five fields start with explicit values, so a new order reads as not using foreign
        /// currency and not VAT inclusive, with a zero payment amount, an empty tax number and a
        /// SalesReceiptOnAccount payment type; the backing fields in the block further down start
        /// at null instead.
        /// </summary>
        private bool? _currencyUsed = false;
        private double? _paymentAmount = 0;
        private string _taxNumber = string.Empty;
        private bool? _vatInclusive = false;
        private TransactionType _paymentType = TransactionType.SalesReceiptOnAccount;

        /// <summary>
        /// The two addresses and the carriage get objects here, and the constructor replaces all
        /// three again. The carriage is marked as a ChargeLine both here and by the Carriage setter
        /// when the constructor assigns the new Item.
        /// </summary>
        private Contact _salesOrderAddress = new Contact();
        private Contact _salesOrderDeliveryAddress = new Contact();
        private Item _carriage = new Item() { Type = ItemType.ChargeLine };

        /// <summary>
        /// Creates fresh, empty sub-objects so that ItemsNet, ItemsTax and ItemsTotal can read
        /// SalesOrderItems and Carriage on a new order without null checks. Carriage is assigned
        /// through its property so that its setter marks the new Item as a ChargeLine.
        /// </summary>
        public SalesOrder() : base()
        {
            SalesOrderAddress = new Contact();
            SalesOrderDeliveryAddress = new Contact();
            SalesOrderItems = new ItemCollection();
            DespatchNotes = new DespatchNoteCollection();
            AnalysisCodes = new AnalysisCodeCollection();
            Carriage = new Item();
            SalesOrderItemsOperation = CollectionOperationEnum.NotSet;
        }

        /// <summary>
        /// Written as an XML attribute on the order element rather than as a child element; the
        /// constructor starts it at NotSet.
        /// </summary>
        [XmlAttribute]
        public CollectionOperationEnum SalesOrderItemsOperation { get; set; }

        /// <summary>
        /// Plain pass-through; like most properties here it is virtual, so a derived type can
        /// override the getter or setter, and its attributes only affect how a property editor
        /// shows it.
        /// </summary>
        [Category("Misc")]
        [DisplayName("Customer Id")]
        [Description("Unique Customer Id")]
        public virtual string CustomerId
        {
            get
            {
                return this._customerId;
            }
            set
            {
                this._customerId = value;
            }
        }

        /// <summary>
        /// ProformaNumber and InvoiceDate are auto-properties with no editor attributes; only
        /// ProformaNumber has a ShouldSerialize method.
        /// </summary>
        public string ProformaNumber { get; set; }
        public DateTime? InvoiceDate { get; set; }

        /// <summary>
        /// XmlSerializer finds this method by its name and writes ProformaNumber only when it
        /// returns true, so a null or empty number is left out of the XML entirely.
        /// </summary>
        public virtual bool ShouldSerializeProformaNumber()
        {
            return !string.IsNullOrEmpty(ProformaNumber);
        }

        /// <summary>
        /// The order numbers are stored exactly as given, with no trimming, casing or validation,
        /// unlike AccountReference, which is upper-cased.
        /// </summary>
        [Category("Details")]
        [DisplayName("Sales Order Number")]
        [Description("The number of the order.")]
        public virtual string SalesOrderNumber
        {
            get
            {
                return this._salesOrderNumber;
            }
            set
            {
                this._salesOrderNumber = value;
            }
        }

        [Category("Order Details")]
        [DisplayName("Customer Order Number")]
        [Description("Order number specified by customer.")]
        public virtual string CustomerOrderNumber
        {
            get
            {
                return this._customerOrderNumber;
            }
            set
            {
                this._customerOrderNumber = value;
            }
        }

        [Category("Order Details")]
        [DisplayName("Source Doucment Number")]
        [Description("Number of the original document.")]
        public virtual string SourceDocumentNumber
        {
            get
            {
                return this._sourceDocumentNumber;
            }
            set
            {
                this._sourceDocumentNumber = value;
            }
        }

        /// <summary>
        /// The three notes lines are kept as separate properties; no length limit is applied and
        /// they are not joined here.
        /// </summary>
        [Category("Order Details")]
        [DisplayName("Notes 1")]
        [Description("First line of Notes field.")]
        public virtual string Notes1
        {
            get
            {
                return this._notes1;
            }
            set
            {
                this._notes1 = value;
            }
        }

        [Category("Order Details")]
        [DisplayName("Notes 2")]
        [Description("Second line of Notes field.")]
        public virtual string Notes2
        {
            get
            {
                return this._notes2;
            }
            set
            {
                this._notes2 = value;
            }
        }

        [Category("Order Details")]
        [DisplayName("Notes 3")]
        [Description("Third line of Notes field.")]
        public virtual string Notes3
        {
            get
            {
                return this._notes3;
            }
            set
            {
                this._notes3 = value;
            }
        }

        /// <summary>
        /// DefaultWarehouse keeps its backing field next to it rather than in the field block at
        /// the end of the class, and it carries no editor attributes.
        /// </summary>
        private string _defaultWarheouse;
        public virtual string DefaultWarehouse
        {
            get
            {
                return this._defaultWarheouse;
            }
            set
            {
                this._defaultWarheouse = value;
            }
        }

        /// <summary>
        /// Stored as given and starts as null; nothing in this class multiplies an amount by it or
        /// ties it to CurrencyUsed or Currency.
        /// </summary>
        [Category("Details")]
        [DisplayName("Foreign Rate")]
		[Description("Foreign rate of the order if a different currency is used. Defaults to 1.")]
        public virtual double? ForeignRate
        {
            get
            {
                return this._foreignRate;
            }
            set
            {
                this._foreignRate = value;
            }
        }

        [Category("Details")]
        [DisplayName("Currency")]
        [Description("Specified currency of the order. Default to GBP.")]
        public virtual string Currency
        {
            get
            {
                return this._currency;
            }
            set
            {
                this._currency = value;
            }
        }

        /// <summary>
        /// The setter upper-cases the value, so the stored reference is always upper case; for
        /// example, "abc01" is stored as "ABC01". A null value stays null because of the
        /// null-conditional call. ToUpper follows the current culture's casing rules.
        /// </summary>
        [Category("Details")]
        [DisplayName("Account Reference")]
        [Description("Reference of the account associated with the order.")]
        public virtual string AccountReference
        {
            get
            {
                return this._accountReference;
            }
            set
            {
                this._accountReference = value?.ToUpper();
            }
        }

        /// <summary>
        /// Nullable even though its field starts as false, so a caller can still set null.
        /// </summary>
        [Category("Details")]
        [DisplayName("Currency Used")]
        [Description("Indicate if foreign currency is used. Defaults to false.")]
        public virtual bool? CurrencyUsed
        {
            get
            {
                return this._currencyUsed;
            }
            set
            {
                this._currencyUsed = value;
            }
        }

        [Category("Details")]
        [DisplayName("Vat Inclusive Order")]
        [Description("Indicate if item pricing on the Sales Order includes VAT. Defaults to false.")]
        public virtual bool? VatInclusive
        {
            get
            {
                return this._vatInclusive;
            }
            set
            {
                this._vatInclusive = value;
            }
        }

        /// <summary>
        /// Each date is nullable, and null means it has not been given; no order between the dates
        /// is enforced.
        /// </summary>
        [Category("Details")]
        [DisplayName("Sales Order Date")]
        [Description("Date the order was created.")]
        public virtual DateTime? SalesOrderDate
        {
            get
            {
                return this._salesOrderDate;
            }
            set
            {
                this._salesOrderDate = value;
            }
        }

        [Category("Order Details")]
        [DisplayName("Despatch Date")]
        [Description("Date the order was despatched.")]
        public virtual DateTime? DespatchDate
        {
            get
            {
                return this._despatchDate;
            }
            set
            {
                this._despatchDate = value;
            }
        }

        [Category("Details")]
        [DisplayName("Despatch Status")]
        [Description("The despatch status of the order.")]
        public virtual string DespatchStatus
        {
            get
            {
                return this._despatchStatus;
            }
            set
            {
                this._despatchStatus = value;
            }
        }

        [Category("Order Details")]
        [DisplayName("Promised Delivery Date")]
        [Description("Promised Delivery Date for the Order.")]
        public virtual DateTime? PromisedDeliveryDate
        {
            get
            {
                return this._promisedDeliveryDate;
            }
            set
            {
                this._promisedDeliveryDate = value;
            }
        }

        [Category("Order Details")]
        [DisplayName("Requested Delivery Date")]
        [Description("Requested Delivery Date for the Order.")]
        public virtual DateTime? RequestedDeliveryDate
        {
            get
            {
                return this._requestedDeliveryDate;
            }
            set
            {
                this._requestedDeliveryDate = value;
            }
        }

        /// <summary>
        /// The invoice address. Company and Name read from it and fall back to an empty string when
        /// it has been set to null.
        /// </summary>
        [Category("Details")]
        [DisplayName("Sales Order Address")]
        [Description("Invoice address of the order.")]
        public virtual Contact SalesOrderAddress
        {
            get
            {
                return this._salesOrderAddress;
            }
            set
            {
                this._salesOrderAddress = value;
            }
        }

        /// <summary>
        /// The constructor gives this its own Contact, so edits to one address do not change the
        /// other unless a caller assigns the same Contact to both.
        /// </summary>
        [Category("Order Details")]
        [DisplayName("Sales Order Delivery Address")]
        [Description("Delivery address of the order.")]
        public virtual Contact SalesOrderDeliveryAddress
        {
            get
            {
                return this._salesOrderDeliveryAddress;
            }
            set
            {
                this._salesOrderDeliveryAddress = value;
            }
        }

        /// <summary>
        /// The TypeConverter attribute makes component-model tools use ItemLineConverter for this
        /// property. ItemsNet, ItemsTax and TaxCodes read this collection, and ItemsNet and
        /// ItemsTax expect it to be non-null.
        /// </summary>
        [Category("Details")]
        [DisplayName("Sales Order Items")]
        [Description("Item lines of the order.")]
        [TypeConverter(typeof(ItemLineConverter))]
        public ItemCollection SalesOrderItems { get; set; }

        /// <summary>
        /// Created empty by the constructor; no other member of this class reads it.
        /// </summary>
        [Category("Despatched")]
        [DisplayName("Despatch Notes")]
        [Description("Lines of despatch notes")]
        public DespatchNoteCollection DespatchNotes { get; set; }

        /// <summary>
        /// Computed on every read and never stored; ReadOnly keeps editors from offering it for
        /// input. It sums TotalNet across the item lines starting from 0, so an empty collection
        /// gives 0, and lines of 10.0 and 5.5 give 15.5.
        /// </summary>
        [Category("Details")]
        [DisplayName("Items Net")]
        [Description("Net total of order items.")]
        [ReadOnly(true)]
        public virtual double? ItemsNet
        {
            get
            {
                double? returnValue = 0;

                for (int i = 0; i < this.SalesOrderItems.Count; i++)
                {
                    // Reads .Value, so each line must have a TotalNet; a null one throws
                    // InvalidOperationException.
                    returnValue += this.SalesOrderItems[i].TotalNet.Value;
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Same shape as ItemsNet but over TotalTax, with the same rule that each line's TotalTax
        /// must hold a value.
        /// </summary>
        [Category("Details")]
        [DisplayName("Items Tax")]
        [Description("Total tax of order items.")]
        [ReadOnly(true)]
        public virtual double? ItemsTax
        {
            get
            {
                double? returnValue = 0;

                for (int i = 0; i < this.SalesOrderItems.Count; i++)
                {
                    returnValue += this.SalesOrderItems[i].TotalTax.Value;
                }

                return returnValue;
            }
        }

        [Category("Details")]
        [DisplayName("Items Total")]
        [Description("Gross total of order items.")]
        [ReadOnly(true)]
        public virtual double? ItemsTotal
        {
            get
            {
                // Adds the carriage net and tax to the line sums: lines with net 15.5 and tax 3.1,
                // plus a carriage with net 5.0 and tax 1.0, give 24.6. Carriage must be non-null
                // and its TotalNet and TotalTax must hold values. It does not read the TotalNet,
                // TotalTax or TotalGross properties further down.
                return ItemsNet + ItemsTax + this.Carriage.TotalNet.Value + this.Carriage.TotalTax.Value;
            }
        }

        /// <summary>
        /// Read-only view of the invoice address's company, recomputed on each read so it follows
        /// any change to SalesOrderAddress.
        /// </summary>
        [Category("Details")]
        [DisplayName("Company Name")]
        [Description("Company name of order account.")]
        [ReadOnly(true)]
        public virtual string Company
        {
            get
            {
                return (SalesOrderAddress != null) ? SalesOrderAddress.Company : string.Empty;
            }
        }

        [Category("Details")]
        [DisplayName("Name")]
        [Description("Name of order account.")]
        [ReadOnly(true)]
        public virtual string Name
        {
            get
            {
                return (SalesOrderAddress != null) ? SalesOrderAddress.FullName : string.Empty;
            }
        }

        /// <summary>
        /// The CarriageLineConverter attribute makes component-model tools use that converter for
        /// the carriage line. TaxCodes and ItemsTotal read this property.
        /// </summary>
        [Category("Footer Details")]
        [DisplayName("Carriage")]
        [Description("Carriage details of the order.")]
        [TypeConverter(typeof(CarriageLineConverter))]
        public virtual Item Carriage
        {
            get
            {
                return this._carriage;
            }
            set
            {
                this._carriage = value;
                // Forces the ChargeLine type on whatever Item is assigned, so the carriage never
                // keeps another type; the value must not be null, since this line writes to it.
                this._carriage.Type = ItemType.ChargeLine;
            }
        }

        /// <summary>
        /// Its field has no initializer, so it starts at the enum's zero value.
        /// </summary>
        [Category("Details")]
        [DisplayName("Sales Order Type")]
        [Description("Type of the order. Defaults to Product Invoice.")]
        public virtual SalesOrderType SalesOrderType
        {
            get
            {
                return this._salesOrderType;
            }
            set
            {
                this._salesOrderType = value;
            }
        }

        [Category("Order Details")]
        [DisplayName("Taken By")]
        [Description("Who / what took the order.")]
        public virtual string TakenBy
        {
            get
            {
                return this._takenBy;
            }
            set
            {
                this._takenBy = value;
            }
        }

        [Category("Footer Details")]
        [DisplayName("Consignment Number")]
        [Description("Shipping number of the order.")]
        public virtual string ConsignmentNo
        {
            get
            {
                return this._consignmentNo;
            }
            set
            {
                this._consignmentNo = value;
            }
        }

        /// <summary>
        /// Courier holds a number and CourierName is a separate auto-property; nothing here keeps
        /// the two consistent.
        /// </summary>
        [Category("Footer Details")]
        [DisplayName("Courier Number")]
        [Description("Courier number associated with the order. Defaults to 1.")]
        public virtual short? Courier
        {
            get
            {
                return this._courier;
            }
            set
            {
                this._courier = value;
            }
        }

        [Category("Footer Details")]
        [DisplayName("Courier Name")]
        [Description("Courier name associated with the order.")]
        public virtual string CourierName { get; set; }

        /// <summary>
        /// Settlement days and discount are stored as given, with no range check.
        /// </summary>
        [Category("Footer Details")]
        [DisplayName("Settlement Days")]
        [Description("Days allowed to settle the order. Defaults to 30.")]
        public virtual short? SettlementDays
        {
            get
            {
                return this._settlementDays;
            }
            set
            {
                this._settlementDays = value;
            }
        }

        [Category("Footer Details")]
        [DisplayName("Settlement Discount")]
        [Description("Discount allowed on order settlement. Defaults to 0.")]
        public virtual double? SettlementDiscount
        {
            get
            {
                return this._settlementDiscount;
            }
            set
            {
                this._settlementDiscount = value;
            }
        }

        /// <summary>
        /// The global nominal code, details, tax code and department are stored on the order only;
        /// this class does not copy them onto the item lines.
        /// </summary>
        [Category("Footer Details")]
        [DisplayName("Global Nominal Code")]
        [Description("Nominal code to use for order.")]
        public virtual string GlobalNominalCode
        {
            get
            {
                return this._globalNominalCode;
            }
            set
            {
                this._globalNominalCode = value;
            }
        }

        [Category("Footer Details")]
        [DisplayName("Global Details")]
        [Description("Details of order.")]
        public virtual string GlobalDetails
        {
            get
            {
                return this._globalDetails;
            }
            set
            {
                this._globalDetails = value;
            }
        }

        [Category("Footer Details")]
        [DisplayName("Global Tax Code")]
        [Description("Tax code to use for order. Defaults to 1.")]
        public virtual short? GlobalTaxCode
        {
            get
            {
                return this._globalTaxCode;
            }
            set
            {
                this._globalTaxCode = value;
            }
        }

        [Category("Footer Details")]
        [DisplayName("Global Department")]
        [Description("Department code to use for order. Defaults to 0.")]
        public virtual string GlobalDepartment
        {
            get
            {
                return this._globalDepartment;
            }
            set
            {
                this._globalDepartment = value;
            }
        }

        /// <summary>
        /// Payment fields are stored as given; PaymentAmount is not compared with ItemsTotal or
        /// TotalGross here.
        /// </summary>
        [Category("Payment Details")]
        [DisplayName("Payment Reference")]
        [Description("Reference of payment for order.")]
        public virtual string PaymentRef
        {
            get
            {
                return this._paymentRef;
            }
            set
            {
                this._paymentRef = value;
            }
        }

        [Category("Payment Details")]
        [DisplayName("Payment Second Reference")]
        [Description("Second reference of payment for order.")]
        public virtual string PaymentSecondRef
        {
            get
            {
                return this._paymentSecondRef;
            }
            set
            {
                this._paymentSecondRef = value;
            }
        }

        [Category("Payment Details")]
        [DisplayName("Payment Reference")]
        [Description("Reference of payment for order.")]
        public virtual double? PaymentAmount
        {
            get
            {
                return this._paymentAmount;
            }
            set
            {
                this._paymentAmount = value;
            }
        }

        [Category("Payment Details")]
        [DisplayName("Bank Accounts")]
        [Description("Bank account for order.")]
        public virtual string BankAccount
        {
            get
            {
                return this._bankAccount;
            }
            set
            {
                this._bankAccount = value;
            }
        }

        [Category("Payment Details")]
        [DisplayName("Tax Number")]
        [Description("Tax number for order.")]
        public virtual string TaxNumber
        {
            get
            {
                return this._taxNumber;
            }
            set
            {
                this._taxNumber = value;
            }
        }

        /// <summary>
        /// Starts as SalesReceiptOnAccount from its field initializer.
        /// </summary>
        [Category("Payment Details")]
        [DisplayName("Payment Type")]
        [Description("Payment type for order. Defaults to Sales Receipt")]
        public virtual TransactionType PaymentType
        {
            get
            {
                return this._paymentType;
            }
            set
            {
                this._paymentType = value;
            }
        }

        /// <summary>
        /// Status, Process and Stage are free-form strings; no allowed values or transitions are
        /// checked here.
        /// </summary>
        [Category("Despatched")]
        [DisplayName("Status")]
        [Description("Current status of the order.")]
        public virtual string Status
        {
            get
            {
                return this._status;
            }
            set
            {
                this._status = value;
            }
        }

        [Category("Process")]
        [DisplayName("Process")]
        [Description("Sales process of the order.")]
        public virtual string Process
        {
            get
            {
                return this._process;
            }
            set
            {
                this._process = value;
            }
        }

        [Category("Stage")]
        [DisplayName("Stage")]
        [Description("Current stage in the process for the order.")]
        public virtual string Stage
        {
            get
            {
                return this._stage;
            }
            set
            {
                this._stage = value;
            }
        }

        /// <summary>
        /// The discount fields are independent: NetValueDiscount and NetValueDiscountPercent are
        /// not derived from each other, and neither is applied to ItemsNet or ItemsTotal by this
        /// class.
        /// </summary>
        [Category("Discount")]
        [DisplayName("Net Value Discount Comment 1")]
        [Description("Comment 1 line for a Net Value Discount.")]
        public virtual string NetValueDiscountComment1
        {
            get
            {
                return this._netValueDiscountComment1;
            }
            set
            {
                this._netValueDiscountComment1 = value;
            }
        }

        [Category("Discount")]
        [DisplayName("Net Value Discount Comment 2")]
        [Description("Comment 2 line for a Net Value Discount.")]
        public virtual string NetValueDiscountComment2
        {
            get
            {
                return this._netValueDiscountComment2;
            }
            set
            {
                this._netValueDiscountComment2 = value;
            }
        }

        [Category("Discount")]
        [DisplayName("Net Value Discount Description")]
        [Description("Description line for a Net Value Discount.")]
        public virtual string NetValueDiscountDescription
        {
            get
            {
                return this._netValueDiscountDescription;
            }
            set
            {
                this._netValueDiscountDescription = value;
            }
        }

        [Category("Discount")]
        [DisplayName("Net Value Discount")]
        [Description("Value of discount to apply for a Net Value Discount.")]
        public virtual double? NetValueDiscount
        {
            get
            {
                return this._netValueDiscount;
            }
            set
            {
                this._netValueDiscount = value;
            }
        }

        [Category("Discount")]
        [DisplayName("Net Value Discount (Percentage)")]
        [Description("Value of discount (As a percentage) to apply for a Net Value Discount.")]
        public virtual double? NetValueDiscountPercent
        {
            get
            {
                return this._netValueDiscountPercent;
            }
            set
            {
                this._netValueDiscountPercent = value;
            }
        }

        /// <summary>
        /// Stored as a nullable short with no mapping to named values in this class.
        /// </summary>
        [Category("Discount")]
        [DisplayName("Discount Type")]
        [Description("Discount Type.")]
        public virtual short? DiscountType
        {
            get
            {
                return this._discountType;
            }
            set
            {
                this._discountType = value;
            }
        }

        [Category("Order Details")]
        [DisplayName("Order Priority")]
        [Description("Order Priority flag")]
        public virtual string Priority { get; set; }
        /// <summary>
        /// Three free custom strings with no editor attributes and no serialization rules of their
        /// own.
        /// </summary>
        public virtual string Custom1
        {
            get
            {
                return this._custom1;
            }
            set
            {
                this._custom1 = value;
            }
        }

        public virtual string Custom2
        {
            get
            {
                return this._custom2;
            }
            set
            {
                this._custom2 = value;
            }
        }

        public virtual string Custom3
        {
            get
            {
                return this._custom3;
            }
            set
            {
                this._custom3 = value;
            }
        }
        /// <summary>
        /// These backing fields have no initializers, so they start as null, apart from
        /// _salesOrderType, which starts at its enum's zero value.
        /// </summary>
        private string _customerId;
        private string _salesOrderNumber;
        private string _customerOrderNumber;
        private string _sourceDocumentNumber;

        private string _notes1;
        private string _notes2;
        private string _notes3;
        private double? _foreignRate;
        private string _currency;
        private string _accountReference;
        private SalesOrderType _salesOrderType;
        private string _takenBy;
        private string _consignmentNo;
        private short? _courier;
        private short? _settlementDays;
        private double? _settlementDiscount;
        private string _globalNominalCode;
        private string _globalDetails;
        private short? _globalTaxCode;
        private string _globalDepartment;
        private string _paymentRef;
        private string _paymentSecondRef;
        private string _bankAccount;
        private string _status;
        private string _process;
        private string _stage;
        private string _netValueDiscountDescription;
        private double? _netValueDiscount;
        private double? _netValueDiscountPercent;
        private string _netValueDiscountComment1;
        private string _netValueDiscountComment2;
        private short? _discountType;
        private DateTime? _salesOrderDate;
        private DateTime? _despatchDate;
        private string _despatchStatus;
        private DateTime? _promisedDeliveryDate;
        private DateTime? _requestedDeliveryDate;
        private string _custom1;
        private string _custom2;
        private string _custom3;

        /// <summary>
        /// Analysis code collection of the Sales Order.
        /// </summary>
        [Category("Defaults")]
        [DisplayName("Analysis Codes")]
        [Description("Analysis codes collection of the Sales Order.")]
        public AnalysisCodeCollection AnalysisCodes { get; set; }

        /// <summary>
        /// Nullable so that "not given" differs from false; the method below writes the element
        /// only when a value is set.
        /// </summary>
        public bool? GenerateBackToBackPurchaseOrder { get; set; }

        public bool  ShouldSerializeGenerateBackToBackPurchaseOrder()
        {
            return GenerateBackToBackPurchaseOrder.HasValue;
        }

        /// <summary>
        /// Same pattern as GenerateBackToBackPurchaseOrder: omitted from the XML while null.
        /// </summary>
        public bool? IgnoreOrderOnHold { get; set; }

        public bool ShouldSerializeIgnoreOrderOnHold()
        {
            return IgnoreOrderOnHold.HasValue;
        }
        private List<GoodsNote> _goodsNotesItems;

        /// <summary>
        /// Write-only input. The getter always returns null, and
        /// ShouldSerializeIgnoreCustomerOnHold always returns false, so the flag is never written
        /// back out and its effect survives only in CustomerOnHoldProcess. Setting true on a new
        /// order leaves CustomerOnHoldProcess as Ignore.
        /// </summary>
        public bool? IgnoreCustomerOnHold
        {
            get
            {
                return null;
            }

            set
            {
                // Maps true to Ignore and false to OrderOnHold, but only if no process is set yet,
                // so an explicit CustomerOnHoldProcess wins over this flag. A null value does
                // nothing.
                if (value.HasValue && _customerOnHoldProcess == null)
                    _customerOnHoldProcess = value.Value ? CustomerOnHoldProcessEnum.Ignore : CustomerOnHoldProcessEnum.OrderOnHold;
            }
        }

        /// <summary>
        /// Always false, so XmlSerializer never emits this element, even after the flag has been
        /// set.
        /// </summary>
        public bool ShouldSerializeIgnoreCustomerOnHold()
        {
            return false;
        }

        /// <summary>
        /// Omitted from the XML while null, through the method below.
        /// </summary>
        public bool? ExceededCreditLimitPutOnHold { get; set; }

        public bool ShouldSerializeExceededCreditLimitPutOnHold()
        {
            return ExceededCreditLimitPutOnHold.HasValue;
        }

        /// <summary>
        /// Writes the process whenever one has been set, whether directly or through
        /// IgnoreCustomerOnHold.
        /// </summary>
        public bool ShouldSerializeCustomerOnHoldProcess()
        {
            return _customerOnHoldProcess != null;
        }

        /// <summary>
        /// Setting this, even to null, overwrites whatever IgnoreCustomerOnHold mapped. After it is
        /// set to null, a later IgnoreCustomerOnHold value can map again.
        /// </summary>
        public CustomerOnHoldProcessEnum? CustomerOnHoldProcess
        {
            get
            {
                return _customerOnHoldProcess;
            }
            set
            {
                _customerOnHoldProcess = value;
            }
        }

        private CustomerOnHoldProcessEnum? _customerOnHoldProcess;

        /// <summary>
        /// Stored totals set by callers. They are not derived from ItemsNet, ItemsTax or
        /// ItemsTotal, and nothing here checks that they agree.
        /// </summary>
        public double? TotalNet { get; set; }

        public double? TotalTax { get; set; }

        public double? TotalGross { get; set; }

        /// <summary>
        /// Omitted from the XML while null, through ShouldSerializeAutoPrintOrderInvoice.
        /// </summary>
        public bool? AutoPrintOrderInvoice { get; set; }

        public bool ShouldSerializeAutoPrintOrderInvoice()
        {
            return AutoPrintOrderInvoice.HasValue;
        }

        public bool? AutoPostInvoice { get; set; }

        public bool ShouldSerializeAutoPost()
        {
            return AutoPostInvoice.HasValue;
        }

        /// <summary>
        /// The two OSS values are stored as given and have no ShouldSerialize methods in this
        /// class.
        /// </summary>
        public virtual string OssCountryOfVat { get; set; }

        public virtual OssReportTypeEnum? OssReportType { get; set; }

        /// <summary>
        /// Written to the XML only when non-null, through ShouldSerializeNotify.
        /// </summary>
        public Notify Notify { get; set; }

        public bool ShouldSerializeNotify()
        {
            return Notify != null;
        }

        /// <summary>
        /// Built fresh on each read from the item lines and the carriage. Entries without a tax
        /// code are skipped and duplicates are removed, so lines with codes 1, 1 and none, plus a
        /// carriage with code 1, yield just 1. Unlike ItemsNet, it accepts a null SalesOrderItems
        /// or Carriage.
        /// </summary>
        public IEnumerable<int> TaxCodes
        {
            get
            {
                var taxCodes = new List<int>();

                if (SalesOrderItems != null)
                {
                    foreach (var item in SalesOrderItems)
                    {
                        if (item.TaxCode.HasValue)
                            taxCodes.Add(item.TaxCode.Value);
                    }
                }

                if (Carriage != null)
                {
                    if (Carriage.TaxCode.HasValue)
                        taxCodes.Add(Carriage.TaxCode.Value);
                }

                // Distinct is deferred, but it runs over this local list, which nothing changes
                // after this point.
                return taxCodes.Distinct();
            }
        }
    }
}
