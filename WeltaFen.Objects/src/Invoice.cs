using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace WeltaFen.Objects
{
    /// <summary>
    /// Collection of Invoice Objects
    /// </summary>
    public class InvoiceCollection : BaseCollection<Invoice>
    {
        public InvoiceCollection() {}
    }

    /// <summary>
    /// Sales Invoice, Sales Credit, Purchase Invoice and Purchase Credit Objects
    /// </summary>
    [Serializable]
    public class Invoice : BaseObject
    {
        private string _customerId;
        private string _invoiceNumber;
        private string _customerOrderNumber;
        private string _accountReference;
        private string _orderNumber;
        private double? _foreignRate;
        private string _currency;
        private string _notes1;
        private string _notes2;
        private string _notes3;
        /// <summary>
        /// Defaults to false, not null, so an unset value reads as exclusive pricing.
        /// </summary>
        private bool? _vatInclusive = false;
        private DateTime? _invoiceDate;
        private DateTime? _dueDate;
        private Contact _invoiceAddress = new Contact();
        private Contact _invoiceDeliveryAddress = new Contact();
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
        private double? _paymentAmount;
        private string _netValueDiscountDescription;
        private double? _netValueDiscount;
        private double? _netValueDiscountPercent;
        private string _netValueDiscountComment1;
        private string _netValueDiscountComment2;
        private short? _discountType;
        private string _bankAccount;
        private TransactionType _paymentType;
        private bool? _currencyUsed;
        private short? _paidFlag;
        private bool? _postedFlag;
        private bool? _printedFlag;
        private DateTime? _postedDate;
        private double? _amountPaid;
        /// <summary>
        /// Starts as an empty string so an unset tax number is never null.
        /// </summary>
        private string _taxNumber = string.Empty;
        private InvoiceType _invoiceType;
        private string _custom1;
        private string _custom2;
        private string _custom3;
        private double? _itemsNet;
        private double? _itemsTax;
        private double? _itemsTotal;
        /// <summary>
        /// This initialiser is overwritten by the constructor, which assigns a fresh Item that also
        /// has the ChargeLine type.
        /// </summary>
        private Item _carriage = new Item { Type = ItemType.ChargeLine };

        /// <summary>
        /// Defines which customer the invoice belongs to. The customer ID can be obtained from the customer form. If this is blank the code will default the first item with a matching name in the details supplied.
        /// </summary>
        public virtual string CustomerId
        {
            get { return _customerId; }
            set { _customerId = value; }
        }
        /// <summary>
        /// This may be set to a specific number or 99999999 for the software to automatically generate the next invoice number based on the setting in sales and purchase ledger preferences.
        /// </summary>
        public virtual string InvoiceNumber
        {
            get { return _invoiceNumber; }
            set { _invoiceNumber = value; }
        }

        /// <summary>
        /// This is the customer\supplier order number.
        /// </summary>
        public virtual string CustomerOrderNumber
        {
            get { return _customerOrderNumber; }
            set { _customerOrderNumber = value; }
        }

        /// <summary>
        /// This refers to the suppliers account reference number. For this location it’s a good idea to lookup and validate this against the suppliers.
        /// </summary>
        public virtual string AccountReference
        {
            get { return _accountReference; }
            // Stored in upper case so lookups match whatever case was supplied; null stays null.
            set { _accountReference = value == null ? null : value.ToUpper(); }
        }

        /// <summary>
        /// Sage50 order number.
        /// </summary>
        public virtual string OrderNumber
        {
            get { return _orderNumber; }
            set { _orderNumber = value; }
        }

        /// <summary>
        /// Fireign currenct exchange rate.
        /// </summary>
        public virtual double? ForeignRate
        {
            get { return _foreignRate; }
            set { _foreignRate = value; }
        }

        /// <summary>
        /// Invoice currency.
        /// </summary>
        public virtual string Currency
        {
            get { return _currency; }
            set { _currency = value; }
        }

        /// <summary>
        /// Notes
        /// </summary>
        public virtual string Notes1
        {
            get { return _notes1; }
            set { _notes1 = value; }
        }

        /// <summary>
        /// Notes
        /// </summary>
        public virtual string Notes2
        {
            get { return _notes2; }
            set { _notes2 = value; }
        }

        /// <summary>
        /// Notes
        /// </summary>
        public virtual string Notes3
        {
            get { return _notes3; }
            set { _notes3 = value; }
        }

        /// <summary>
        /// Is currency used by default?
        /// </summary>
        public virtual bool? CurrencyUsed
        {
            get { return _currencyUsed; }
            set { _currencyUsed = value; }
        }

        /// <summary>
        /// Item Pricing VAT Inclusive (Default when creating new invoice)
        /// </summary>
        [Category("Details")]
        [DisplayName("Vat Inclusive Order")]
        [Description("Indicate if item pricing on the Invoice includes VAT. Defaults to false.")]
        public virtual bool? VatInclusive
        {
            get { return _vatInclusive; }
            set { _vatInclusive = value; }
        }

        /// <summary>
        /// Date of transaction.
        /// </summary>
        public virtual DateTime? InvoiceDate
        {
            get { return _invoiceDate; }
            set { _invoiceDate = value; }
        }

        /// <summary>
        /// Optional field. If you leave this blank the value is calculated from paymentterms.
        /// </summary>
        public virtual DateTime? DueDate
        {
            get { return _dueDate; }
            set { _dueDate = value; }
        }

        public virtual Contact InvoiceAddress
        {
            get { return _invoiceAddress; }
            set { _invoiceAddress = value; }
        }

        public virtual Contact InvoiceDeliveryAddress
        {
            get { return _invoiceDeliveryAddress; }
            set { _invoiceDeliveryAddress = value; }
        }

        public ItemCollection InvoiceItems { get; set; }

        /// <summary>
        /// Always recomputed from the lines, so the setter value in _itemsNet is never read back; a
        /// line with a null TotalNet makes the whole sum null.
        /// </summary>
        public virtual double? ItemsNet
        {
            get
            {
                double? result = 0.00;
                // Throws if InvoiceItems has been set to null.
                for (var i = 0; i < InvoiceItems.Count; i++)
                { result = result + InvoiceItems[i].TotalNet; }
                return result;
            }
            set { _itemsNet = value; }
        }

        /// <summary>
        /// Same rule as ItemsNet: the setter is ignored and one null line TotalTax makes the result
        /// null.
        /// </summary>
        public virtual double? ItemsTax
        {
            get
            {
                double? result = 0.00;
                for (var i = 0; i < InvoiceItems.Count; i++)
                { result = result + InvoiceItems[i].TotalTax; }
                return result;
            }
            set { _itemsTax = value; }
        }

        /// <summary>
        /// Adds carriage to the line totals, e.g. net 100 + tax 20 + carriage net 5 + carriage tax
        /// 1 gives 126; throws if Carriage is null.
        /// </summary>
        public virtual double? ItemsTotal
        {
            get { return ItemsNet + ItemsTax + Carriage.TotalNet + Carriage.TotalTax; }
            set { _itemsTotal = value; }
        }

        /// <summary>
        /// Defines the Company of the deliver address used by invoice. 
        /// </summary>
        public virtual string Company
        {
            // Read-only with no setter, so XmlSerializer never writes this value.
            get { return InvoiceAddress == null ? string.Empty : InvoiceAddress.Company; }
        }

        /// <summary>
        /// Defines the Name of the deliver address used by invoice. 
        /// </summary>
        public virtual string Name
        {
            // Read-only with no setter, so XmlSerializer never writes this value.
            get { return InvoiceAddress == null ? string.Empty : InvoiceAddress.FullName; }
        }

        /// <summary>
        /// Carriage Item Type
        /// </summary>
        public virtual Item Carriage
        {
            get { return _carriage; }
            set { _carriage = value; }
        }

        /// <summary>
        /// Determines the nature of the Invoice Document.
        /// </summary>
        public virtual InvoiceType InvoiceType
        {
            get { return _invoiceType; }
            set { _invoiceType = value; }
        }

        /// <summary>
        /// Who has taken the order.
        /// </summary>
        public virtual string TakenBy
        {
            get { return _takenBy; }
            set { _takenBy = value; }
        }

        /// <summary>
        /// Courier consignment Number.
        /// </summary>
        public virtual string ConsignmentNo
        {
            get { return _consignmentNo; }
            set { _consignmentNo = value; }
        }

        /// <summary>
        /// Associated courier for the sale.
        /// </summary>
        public virtual short? Courier
        {
            get { return _courier; }
            set { _courier = value; }
        }

        [Category("Footer Details")]
        [DisplayName("Courier Name")]
        [Description("Courier name associated with the invoice.")]
        public virtual string CourierName
        {
            get;
            set;
        }

        /// <summary>
        /// Number of payment terms invoice is due.
        /// </summary>
        public virtual short? SettlementDays
        {
            get { return _settlementDays; }
            set { _settlementDays = value; }
        }

        public virtual string NetValueDiscountComment1
        {
            get { return _netValueDiscountComment1; }
            set { _netValueDiscountComment1 = value; }
        }

        public virtual string NetValueDiscountComment2
        {
            get { return _netValueDiscountComment2; }
            set { _netValueDiscountComment2 = value; }
        }

        public virtual string NetValueDiscountDescription
        {
            get { return _netValueDiscountDescription; }
            set { _netValueDiscountDescription = value; }
        }

        public virtual double? NetValueDiscount
        {
            get { return _netValueDiscount; }
            set { _netValueDiscount = value; }
        }

        public virtual double? NetValueDiscountPercent
        {
            get { return _netValueDiscountPercent; }
            set { _netValueDiscountPercent = value; }
        }

        public virtual short? DiscountType
        {
            get { return _discountType; }
            set { _discountType = value; }
        }

        public virtual double? SettlementDiscount
        {
            get { return _settlementDiscount; }
            set { _settlementDiscount = value; }
        }

        public virtual string GlobalNominalCode
        {
            get { return _globalNominalCode; }
            set { _globalNominalCode = value; }
        }

        public virtual string GlobalDetails
        {
            get { return _globalDetails; }
            set { _globalDetails = value; }
        }

        public virtual short? GlobalTaxCode
        {
            get { return _globalTaxCode; }
            set { _globalTaxCode = value; }
        }

        public virtual string GlobalDepartment
        {
            get { return _globalDepartment; }
            set { _globalDepartment = value; }
        }

        public virtual string PaymentRef
        {
            get { return _paymentRef; }
            set { _paymentRef = value; }
        }

        public virtual double? PaymentAmount
        {
            get { return _paymentAmount; }
            set { _paymentAmount = value; }
        }

        public virtual string BankAccount
        {
            get { return _bankAccount; }
            set { _bankAccount = value; }
        }

        /// <summary>
        /// Any value other than SalesReceipt or SalesReceiptOnAccount is replaced with SalesReceipt
        /// on first read, and that change is saved back into the field.
        /// </summary>
        public virtual TransactionType PaymentType
        {
            get
            {
                // Reading this property can change the stored value, so a different value set
                // earlier is lost once it has been read.
                if (_paymentType != TransactionType.SalesReceipt && _paymentType != TransactionType.SalesReceiptOnAccount)
                    _paymentType = TransactionType.SalesReceipt;

                return _paymentType;
            }
            set { _paymentType = value; }
        }

        public virtual DateTime? PostedDate
        {
            get { return _postedDate; }
            set { _postedDate = value; }
        }

        public virtual bool? PostedFlag
        {
            get { return _postedFlag; }
            set { _postedFlag = value; }
        }

        public virtual bool? PrintedFlag
        {
            get { return _printedFlag; }
            set { _printedFlag = value; }
        }

        public virtual short? PaidFlag
        {
            get { return _paidFlag; }
            set { _paidFlag = value; }
        }

        public virtual double? AmountPaid
        {
            get { return _amountPaid; }
            set { _amountPaid = value; }
        }

        /// <summary>
        ///  Tax Number;
        /// </summary>
        public virtual string TaxNumber
        {
            get { return _taxNumber; }
            set { _taxNumber = value; }
        }

        public virtual string Custom1
        {
            get { return _custom1; }
            set { _custom1 = value; }
        }

        public virtual string Custom2
        {
            get { return _custom2; }
            set { _custom2 = value; }
        }

        public virtual string Custom3
        {
            get { return _custom3; }
            set { _custom3 = value; }
        }

        /// <summary>
        /// TotalNet, TotalTax and TotalGross are stored as given and are never checked against
        /// ItemsNet, ItemsTax or ItemsTotal.
        /// </summary>
        public double? TotalNet { get; set; }

        public double? TotalTax { get; set; }

        public double? TotalGross { get; set; }

        public virtual string OssCountryOfVat { get; set; }

        public virtual OssReportTypeEnum? OssReportType { get; set; }

        /// <summary>
        /// Tax codes used by the lines and carriage, each listed once; lines or carriage with no
        /// code are skipped.
        /// </summary>
        public IEnumerable<int> TaxCodes
        {
            get
            {
                var taxCodes = new List<int>();

                // Null checks here let this work even after InvoiceItems or Carriage has been set
                // to null, unlike the item totals above.
                if (InvoiceItems != null)
                {
                    foreach (var item in InvoiceItems)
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

                // Distinct runs lazily over a list built on each call, so the result reflects the
                // invoice as it was when the property was read.
                return taxCodes.Distinct();
            }
        }

        /// <summary>
        /// Serialization Constructor
        /// </summary>
        public Invoice()
        {
            // Serialization Constructor
            InvoiceItems = new ItemCollection();
            InvoiceAddress = new Contact();
            InvoiceDeliveryAddress = new Contact();
            Carriage = new Item { Type = ItemType.ChargeLine };
        }
    }
}
