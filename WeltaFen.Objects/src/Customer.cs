/*
 * Models a customer account as a serializable set of values, most of them nullable so that a value
 * never supplied stays null instead of turning into zero or false. Nearly every property is a
 * plain get/set wrapper over a private field, tagged with System.ComponentModel attributes that
 * group and label it for property-grid style editors. A few members work out their result instead
 * of storing it: Name, Email and CompanyNameRef read from the invoice address, and GetCompanyName
 * and SetCompanyName apply fallback rules to the company name. The parameterless constructor
 * creates the child collections, and the detailed constructor runs it first before writing its
 * arguments straight into the fields. ShouldSerialize methods let the XML serializer drop empty
 * optional values from its output.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace WeltaFen.Objects
{
    [Serializable]
    public class Customer : BaseObject
    {
        /// <summary>
        /// Backing fields for the wrapped properties; nullable value types keep an unset value as
        /// null rather than defaulting it to 0, false or DateTime.MinValue.
        /// </summary>
        private string _accountReference;
        private string _companyName;
        private double? _balance;
        private string _vatNumber;
        private bool? _sendElectronicInvoice;
        private bool? _sendElectronicLetter;
        /// <summary>
        /// Starts as an empty Contact, so on a customer built with the parameterless constructor
        /// Name and Email read from this object instead of taking their empty-string fallback; the
        /// delivery address below starts as null.
        /// </summary>
        private Contact _customerInvoiceAddress = new Contact();
        private Contact _customerDeliveryAddress;
        private string _analysis1;
        private string _analysis2;
        private string _analysis3;
        private string _analysis4;
        private string _analysis5;
        private string _analysis6;
        private string _nominalCode;
        private bool? _overrideNominalCode;
        private int? _taxCode;
        private decimal? _taxRate;
        private bool? _overrideTaxCode;
        private string _currency;
        private double? _fixedDiscount;
        private double? _lineDiscount;
        private string _priceListReference;
        /// <summary>
        /// Neither constructor creates this list, so it stays null until assigned, and code that
        /// appends to LimitedPriceListReferences must create the list first.
        /// </summary>
        private List<string> _limitedPriceListReference;
        private string _discountGroupReference;
        private string _orderValueDiscountReference;
        private DiscountType? _discountType;
        private string _discountTable;
        private double? _creditLimit;
        private string _creditReference;
        private short? _settlementDays;
        private double? _settlementDiscount;
        private short? _paymentDays;
        private PaymentTermsBasis? _paymentBasis;
        private string _terms;
        private string _creditPosition;
        private short? _accountStatus;
        private string _accountStatusText;
        private string _dunsNumber;
        private bool? _termsAgreed;
        private bool? _accountOnHold;
        private bool? _isActive;
        private DateTime? _accountOpened;
        private DateTime? _lastCreditReview;
        private DateTime? _nextCreditReview;
        private DateTime? _applicationDate;
        private DateTime? _dateReceived;
        private string _creditMemo;
        private DateTime? _lastInvoiceDate;
        private DateTime? _lastPaymentDate;
        private double? _turnoverMTD;
        private double? _turnoverYTD;
        private double? _priorYear;
        private string _memo;

        /// <summary>
        /// Category, DisplayName and Description only supply grouping, labels and help text for
        /// designers such as a property grid; no getter or setter in this class reads them.
        /// </summary>
        [Category("Details")]
        [DisplayName("Account Reference")]
        [Description("Unique reference for the customer.")]
        public string AccountReference
        {
            get
            {
                return _accountReference;
            }
            // A null assignment is ignored and the previous value kept; any other value is trimmed
            // and upper-cased with the current culture, so " ab12 " is stored as "AB12" and a
            // string of only spaces becomes empty.
            set
            {
                if (value != null)
                {
                    _accountReference = value.Trim().ToUpper();
                }
            }
        }

        [Category("N/A")]
        [DisplayName("N/A")]
        [Description("Parent record Id")]
        public string ParentId { get; set; }

        [Category("Details")]
        [DisplayName("Company Name")]
        [Description("Company name of customer.")]
        public string CompanyName
        {
            get
            {
                return _companyName;
            }
            set
            {
                _companyName = value;
            }
        }

        /// <summary>
        /// ReadOnly affects only designers: the setter stays public, and the detailed constructor
        /// writes the field directly.
        /// </summary>
        [Category("Details")]
        [DisplayName("Balance")]
        [Description("Balance of customer.")]
        [ReadOnly(true)]
        public double? Balance
        {
            // Returns null when unset and the stored number otherwise, which gives the same result
            // as returning the field itself.
            get
            {
                if (_balance == null)
                {
                    return null;
                }
                return (double)_balance;
            }
            set
            {
                _balance = value;
            }
        }

        [Category("Details")]
        [DisplayName("VAT Number")]
        [Description("Customer VAT number.")]
        public string VatNumber
        {
            get
            {
                return _vatNumber;
            }
            set
            {
                _vatNumber = value;
            }
        }

        [Category("Details")]
        [DisplayName("Send Electronic Invoice")]
        [Description("Send Invoices to this customer via Email.")]
        public bool? SendElectronicInvoice
        {
            // Same pass-through as Balance: null when never set, otherwise the stored flag.
            get
            {
                if (_sendElectronicInvoice == null)
                {
                    return null;
                }
                return (bool)_sendElectronicInvoice;
            }
            set
            {
                _sendElectronicInvoice = value;
            }
        }

        [Category("Details")]
        [DisplayName("Send Electronic Letters")]
        [Description("Send Letters to this customer via Email.")]
        public bool? SendElectronicLetter
        {
            get
            {
                if (_sendElectronicLetter == null)
                {
                    return null;
                }
                return (bool)_sendElectronicLetter;
            }
            set
            {
                _sendElectronicLetter = value;
            }
        }

        /// <summary>
        /// The setter accepts null, as does the detailed constructor; Name, Email and
        /// CompanyNameRef check for that case and fall back to an empty string.
        /// </summary>
        [Category("Details")]
        [DisplayName("Customer Invoice Address")]
        [Description("Invoice address of customer.")]
        public Contact CustomerInvoiceAddress
        {
            get
            {
                return _customerInvoiceAddress;
            }
            set
            {
                _customerInvoiceAddress = value;
            }
        }

        /// <summary>
        /// A single delivery address kept apart from the DeliveryAddresses collection; it is null
        /// unless assigned, and nothing here copies between the two.
        /// </summary>
        [Category("Details")]
        [DisplayName("Customer Delivery Address")]
        [Description("Delivery address of customer.")]
        public Contact CustomerDeliveryAddress
        {
            get
            {
                return _customerDeliveryAddress;
            }
            set
            {
                _customerDeliveryAddress = value;
            }
        }

        /// <summary>
        /// The six analysis fields are stored exactly as given, with no trimming or validation, and
        /// the AnalysisCodes collection further down is held separately, so nothing keeps the two
        /// in step.
        /// </summary>
        [Category("Defaults")]
        [DisplayName("Analysis 1")]
        [Description("Customer analysis field 1.")]
        public string Analysis1
        {
            get
            {
                return _analysis1;
            }
            set
            {
                _analysis1 = value;
            }
        }

        [Category("Defaults")]
        [DisplayName("Analysis 2")]
        [Description("Customer analysis field 2.")]
        public string Analysis2
        {
            get
            {
                return _analysis2;
            }
            set
            {
                _analysis2 = value;
            }
        }

        [Category("Defaults")]
        [DisplayName("Analysis 3")]
        [Description("Customer analysis field 3.")]
        public string Analysis3
        {
            get
            {
                return _analysis3;
            }
            set
            {
                _analysis3 = value;
            }
        }

        [Category("Defaults")]
        [DisplayName("Analysis4")]
        [Description("Analysis code 4 of supplier.")]
        public string Analysis4
        {
            get
            {
                return _analysis4;
            }
            set
            {
                _analysis4 = value;
            }
        }

        [Category("Defaults")]
        [DisplayName("Analysis5")]
        [Description("Analysis code 5 of supplier.")]
        public string Analysis5
        {
            get
            {
                return _analysis5;
            }
            set
            {
                _analysis5 = value;
            }
        }

        [Category("Defaults")]
        [DisplayName("Analysis6")]
        [Description("Analysis code 6 of supplier.")]
        public string Analysis6
        {
            get
            {
                return _analysis6;
            }
            set
            {
                _analysis6 = value;
            }
        }

        [Category("Defaults")]
        [DisplayName("Nominal Code")]
        [Description("Nominal code of customer.")]
        public string NominalCode
        {
            get
            {
                return _nominalCode;
            }
            set
            {
                _nominalCode = value;
            }
        }

        [Category("Defaults")]
        [DisplayName("Cost Centre")]
        [Description("Cost centre code of customer.")]
        public string CostCentre { get; set; }

        /// <summary>
        /// A structured department object, created empty by the parameterless constructor; the
        /// Department string property below is stored independently, and setting either one leaves
        /// the other unchanged.
        /// </summary>
        private Department _departmentInfo;

        [Category("Defaults")]
        [DisplayName("Department Info")]
        [Description("Department of the customer")]
        public Department DepartmentInfo
        {
            get { return _departmentInfo; }
            set { _departmentInfo = value; }
        }

        [Category("Defaults")]
        [DisplayName("Department")]
        [Description("Department code of customer.")]
        public string Department { get; set; }

        [Category("Defaults")]
        [DisplayName("Override Nominal Code")]
        [Description("Indicates if the customer nominal code should override over nominal codes.")]
        public bool? OverrideNominalCode
        {
            get
            {
                return _overrideNominalCode;
            }
            set
            {
                _overrideNominalCode = value;
            }
        }

        [Category("Defaults")]
        [DisplayName("Tax Code")]
        [Description("Tax code of customer.")]
        public int? TaxCode
        {
            get
            {
                return _taxCode;
            }
            set
            {
                _taxCode = value;
            }
        }

        /// <summary>
        /// Carries no designer attributes, so it gets no category or label from this class; as a
        /// decimal, a rate such as 0.1 is held exactly, whereas the double-typed discount fields
        /// hold such values only approximately.
        /// </summary>
        public decimal? TaxRate
        {
            get
            {
                return _taxRate;
            }
            set
            {
                _taxRate = value;
            }
        }

        [Category("Defaults")]
        [DisplayName("Override Tax Code")]
        [Description("Indicates if the customer tax code should override default sales tax code.")]
        public bool? OverrideTaxCode
        {
            get
            {
                return _overrideTaxCode;
            }
            set
            {
                _overrideTaxCode = value;
            }
        }

        [Category("Defaults")]
        [DisplayName("Currency")]
        [Description("Currency of the customer.")]
        public string Currency
        {
            get
            {
                return _currency;
            }
            set
            {
                _currency = value;
            }
        }

        /// <summary>
        /// Stored as given with no range check, so negative values or values above 100 pass through
        /// unchanged.
        /// </summary>
        [Category("Defaults")]
        [DisplayName("Fixed Discount")]
        [Description("The fixed discount to apply to the customer.")]
        public double? FixedDiscount
        {
            get
            {
                return _fixedDiscount;
            }
            set
            {
                _fixedDiscount = value;
            }
        }

        [Category("Defaults")]
        [DisplayName("Line Discount")]
        [Description("The line discount to apply to the customer.")]
        public double? LineDiscount
        {
            get
            {
                return _lineDiscount;
            }
            set
            {
                _lineDiscount = value;
            }
        }

        [Category("Defaults")]
        [DisplayName("Price List Reference")]
        [Description("The price list reference of the customer.")]
        public string PriceListReference
        {
            get
            {
                return _priceListReference;
            }
            set
            {
                _priceListReference = value;
            }
        }

        /// <summary>
        /// XmlArrayItem makes the XML serializer name each string element LimitedPriceListReference
        /// inside this property's array element.
        /// </summary>
        [Category("Defaults")]
        [DisplayName("Limited Price List References")]
        [Description("The limited price list references of the customer.")]
        [XmlArrayItem("LimitedPriceListReference")]
        public List<string> LimitedPriceListReferences
        {
            get
            {
                return _limitedPriceListReference;
            }
            set
            {
                _limitedPriceListReference = value;
            }
        }

        [Category("Defaults")]
        [DisplayName("Discount Group Reference")]
        [Description("The discount group reference of the customer.")]
        public string DiscountGroupReference
        {
            get
            {
                return _discountGroupReference;
            }
            set
            {
                _discountGroupReference = value;
            }
        }

        [Category("Defaults")]
        [DisplayName("Order Value Discount")]
        [Description("The order value discount reference of the customer.")]
        public string OrderValueDiscountReference
        {
            get
            {
                return _orderValueDiscountReference;
            }
            set
            {
                _orderValueDiscountReference = value;
            }
        }

        [Category("Defaults")]
        [DisplayName("Discount Type")]
        [Description("The discount type of the price list of the customer.")]
        public DiscountType? DiscountType
        {
            get
            {
                return _discountType;
            }
            set
            {
                _discountType = value;
            }
        }

        [Category("Defaults")]
        [DisplayName("Discount Table")]
        [Description("The discount table of the customer.")]
        public string DiscountTable
        {
            get
            {
                return _discountTable;
            }
            set
            {
                _discountTable = value;
            }
        }

        /// <summary>
        /// The detailed constructor always sets this from a non-nullable double, so a customer
        /// built that way holds a limit, possibly 0, until it is set back to null.
        /// </summary>
        [Category("Credit Control")]
        [DisplayName("Credit Limit")]
        [Description("The credit limit given to the customer.")]
        public double? CreditLimit
        {
            get
            {
                return _creditLimit;
            }
            set
            {
                _creditLimit = value;
            }
        }

        [Category("Credit Control")]
        [DisplayName("Credit Reference")]
        [Description("The credit reference given to the customer.")]
        public string CreditReference
        {
            get
            {
                return _creditReference;
            }
            set
            {
                _creditReference = value;
            }
        }

        [Category("Credit Control")]
        [DisplayName("Account Type")]
        [Description("The account type on the payment terms tab")]
        public AccountTypeEnum? AccountType { get; set; }

        /// <summary>
        /// A short caps the count at 32767, and nothing here rejects negative days; the same holds
        /// for PaymentDays.
        /// </summary>
        [Category("Credit Control")]
        [DisplayName("Settlement Days")]
        [Description("The settlement days of the customer.")]
        public short? SettlementDays
        {
            get
            {
                return _settlementDays;
            }
            set
            {
                _settlementDays = value;
            }
        }

        [Category("Credit Control")]
        [DisplayName("Settlement Discount")]
        [Description("The settlement discount of the customer.")]
        public double? SettlementDiscount
        {
            get
            {
                return _settlementDiscount;
            }
            set
            {
                _settlementDiscount = value;
            }
        }

        [Category("Credit Control")]
        [DisplayName("Payment Days")]
        [Description("The payment days of the customer.")]
        public short? PaymentDays
        {
            get
            {
                return _paymentDays;
            }
            set
            {
                _paymentDays = value;
            }
        }

        [Category("Credit Control")]
        [DisplayName("Payment Basis")]
        [Description("The payment basis of the customer.")]
        public PaymentTermsBasis? PaymentBasis
        {
            get
            {
                return _paymentBasis;
            }
            set
            {
                _paymentBasis = value;
            }
        }

        [Category("Credit Control")]
        [DisplayName("Payment Due From")]
        [Description("The payment due from of the customer.")]
        public PaymentDueFromEnum? PaymentDueFrom { get; set; }

        [Category("Credit Control")]
        [DisplayName("Terms")]
        [Description("The terms of the customer.")]
        public string Terms
        {
            get
            {
                return _terms;
            }
            set
            {
                _terms = value;
            }
        }

        [Category("Credit Control")]
        [DisplayName("Credit Position")]
        [Description("The credit position of the customer.")]
        public string CreditPosition
        {
            get
            {
                return _creditPosition;
            }
            set
            {
                _creditPosition = value;
            }
        }

        /// <summary>
        /// The numeric status and AccountStatusText are stored independently; setting one does not
        /// update or check the other.
        /// </summary>
        [Category("Credit Control")]
        [DisplayName("Account Status")]
        [Description("The account status of the customer.")]
        public short? AccountStatus
        {
            get
            {
                return _accountStatus;
            }
            set
            {
                _accountStatus = value;
            }
        }

        [Category("Credit Control")]
        [DisplayName("Account Status")]
        [Description("The account status of the customer.")]
        public string AccountStatusText
        {
            get
            {
                return _accountStatusText;
            }
            set
            {
                _accountStatusText = value;
            }
        }

        [Category("Credit Control")]
        [DisplayName("DUNS Number")]
        [Description("The DUNS number of the customer.")]
        public string DUNSNumber
        {
            get
            {
                return _dunsNumber;
            }
            set
            {
                _dunsNumber = value;
            }
        }

        [Category("Credit Control")]
        [DisplayName("Terms Agreed")]
        [Description("If terms have been agreed with the customer.")]
        public bool? TermsAgreed
        {
            get
            {
                return _termsAgreed;
            }
            set
            {
                _termsAgreed = value;
            }
        }

        [Category("Credit Control")]
        [DisplayName("Account On Hold")]
        [Description("If the account is on hold.")]
        public bool? AccountOnHold
        {
            get
            {
                return _accountOnHold;
            }
            set
            {
                _accountOnHold = value;
            }
        }

        [Category("Credit Control")]
        [DisplayName("Inactive")]
        [Description("If the account is inactive.")]
        public bool? IsActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                _isActive = value;
            }
        }

        /// <summary>
        /// Every date here is a DateTime? stored as supplied, with no ordering check, so for
        /// example NextCreditReview may be earlier than LastCreditReview.
        /// </summary>
        [Category("Credit Control")]
        [DisplayName("Account Opened")]
        [Description("Date the account was opened.")]
        public DateTime? AccountOpened
        {
            get
            {
                return _accountOpened;
            }
            set
            {
                _accountOpened = value;
            }
        }

        [Category("Credit Control")]
        [DisplayName("Last Credit Review")]
        [Description("Date of the last credit review.")]
        public DateTime? LastCreditReview
        {
            get
            {
                return _lastCreditReview;
            }
            set
            {
                _lastCreditReview = value;
            }
        }

        [Category("Credit Control")]
        [DisplayName("Next Credit Review")]
        [Description("Date of the next credit review.")]
        public DateTime? NextCreditReview
        {
            get
            {
                return _nextCreditReview;
            }
            set
            {
                _nextCreditReview = value;
            }
        }

        [Category("Credit Control")]
        [DisplayName("Application Date")]
        [Description("The date the credit was applied on.")]
        public DateTime? ApplicationDate
        {
            get
            {
                return _applicationDate;
            }
            set
            {
                _applicationDate = value;
            }
        }

        [Category("Credit Control")]
        [DisplayName("Date Received")]
        [Description("The date the credit application was received.")]
        public DateTime? DateReceived
        {
            get
            {
                return _dateReceived;
            }
            set
            {
                _dateReceived = value;
            }
        }

        [Category("Credit Control")]
        [DisplayName("Credit Memo")]
        [Description("Credit control memo for the customer.")]
        public string CreditMemo
        {
            get
            {
                return _creditMemo;
            }
            set
            {
                _creditMemo = value;
            }
        }

        [Category("Sales")]
        [DisplayName("Last Invoice Date")]
        [Description("The data of the last invoice.")]
        public DateTime? LastInvoiceDate
        {
            get
            {
                return _lastInvoiceDate;
            }
            set
            {
                _lastInvoiceDate = value;
            }
        }

        [Category("Sales")]
        [DisplayName("Last Payment Date")]
        [Description("The data of the last payment.")]
        public DateTime? LastPaymentDate
        {
            get
            {
                return _lastPaymentDate;
            }
            set
            {
                _lastPaymentDate = value;
            }
        }

        /// <summary>
        /// Plain stored figures: nothing in this class sums TurnoverMTD into TurnoverYTD or relates
        /// either one to the Turnovers collection.
        /// </summary>
        [Category("Sales")]
        [DisplayName("Turnover MTD")]
        [Description("Turnover month to date.")]
        public double? TurnoverMTD
        {
            get
            {
                return _turnoverMTD;
            }
            set
            {
                _turnoverMTD = value;
            }
        }

        [Category("Sales")]
        [DisplayName("Turnover YTD")]
        [Description("Turnover year to date.")]
        public double? TurnoverYTD
        {
            get
            {
                return _turnoverYTD;
            }
            set
            {
                _turnoverYTD = value;
            }
        }

        [Category("Sales")]
        [DisplayName("Prior Year")]
        [Description("Turnover of prior year.")]
        public double? PriorYear
        {
            get
            {
                return _priorYear;
            }
            set
            {
                _priorYear = value;
            }
        }

        [Category("Sales")]
        [DisplayName("Priority")]
        [Description("Priority Customer")]
        public bool? Priority { get; set; }

        [Category("Sales")]
        [DisplayName("RestrictMailing")]
        [Description("Restrict Mailing")]
        public bool? RestrictMailing { get; set; }

        [Category("Sales")]
        [DisplayName("ChargeCredit")]
        [Description("Can Charge Credit")]
        public bool? ChargeCredit { get; set; }

        /// <summary>
        /// Created empty by the parameterless constructor, which the detailed constructor also
        /// runs, but the setter accepts null, so code should not assume the collection stays
        /// non-null.
        /// </summary>
        [Category("Banks")]
        [DisplayName("Banks")]
        [Description("Collection of bank of the customer.")]
        public BankCollection Banks { get; set; }

        [Category("Memo")]
        [DisplayName("Attachments")]
        [Description("Collection of attachments of the customer.")]
        public AttachmentCollection Attachments { get; set; }

        [Category("Memo")]
        [DisplayName("Memo")]
        [Description("Customer memo field.")]
        public string Memo
        {
            get
            {
                return _memo;
            }
            set
            {
                _memo = value;
            }
        }

        /// <summary>
        /// Worked out on every read and has no setter, so renaming a customer means changing the
        /// invoice address; returns an empty string rather than null when that address is null.
        /// </summary>
        [Category("Details")]
        [DisplayName("Name")]
        [Description("Name of the customer.")]
        [ReadOnly(true)]
        public string Name
        {
            get
            {
                if (CustomerInvoiceAddress != null)
                {
                    return CustomerInvoiceAddress.FullName;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Same fallback as Name: an empty string when there is no invoice address, otherwise
        /// whatever Email the address holds, passed back as is.
        /// </summary>
        [Category("Details")]
        [DisplayName("Email")]
        [Description("Email of the customer.")]
        [ReadOnly(true)]
        public string Email
        {
            get
            {
                if (CustomerInvoiceAddress != null)
                {
                    return CustomerInvoiceAddress.Email;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Only a flag on this object; nothing in this class reads it.
        /// </summary>
        [Category("Misc")]
        [DisplayName("Create Only")]
        [Description("Whether existing customers should be skipped")]
        public bool? CreateOnly { get; set; }

        [Category("Details")]
        [DisplayName("Short Name")]
        [Description("Customer short name.")]
        public string ShortName { get; set; }

        /// <summary>
        /// Contacts and DeliveryAddresses share a type but are separate instances, each created by
        /// the parameterless constructor.
        /// </summary>
        [Category("Misc")]
        [DisplayName("Contacts")]
        [Description("Contacts collection of the customer.")]
        public ContactCollection Contacts { get; set; }

        [Category("Misc")]
        [DisplayName("Delivery Addresses")]
        [Description("Delivery address collection of the customer.")]
        public ContactCollection DeliveryAddresses { get; set; }

        /// <summary>
        /// With a non-empty company name this returns it; otherwise it falls back to the invoice
        /// address Surname, while GetCompanyName falls back to FullName, so with an empty company
        /// name the two can return different text for the same customer. A null invoice address
        /// gives an empty string.
        /// </summary>
        [Category("Misc")]
        [DisplayName("Company Name Ref")]
        [Description("Company name reference of the customer.")]
        public string CompanyNameRef
        {
            get
            {
                if (!string.IsNullOrEmpty(_companyName))
                {
                    return _companyName;
                }
                if (CustomerInvoiceAddress != null)
                {
                    return CustomerInvoiceAddress.Surname;
                }
                return string.Empty;
            }
        }

        [Category("Defaults")]
        [DisplayName("Analysis Codes")]
        [Description("Analysis codes collection of the customer.")]
        public AnalysisCodeCollection AnalysisCodes { get; set; }

        [Category("Defaults")]
        [DisplayName("Activities")]
        [Description("Activity collection of the customer.")]
        public ActivityCollection Activities { get; set; }

        [Category("Defaults")]
        [DisplayName("Group")]
        [Description("Group collection of the customer.")]
        public GroupCollection Groups { get; set; }
        /// <summary>
        /// The members from here on carry no designer attributes, so this class gives them no
        /// category, label or description.
        /// </summary>
        public NoteCollection Notes { get; set; }
        public StatementProductionEnum? StatementProduction { get; set; }
        public string InvoiceLayout { get; set; }
        public string CreditNoteLayout { get; set; }
        public string CountryCode { get; set; }
        /// <summary>
        /// The XML serializer calls ShouldSerializeCountryCode to decide whether to write the
        /// property: a null code is left out, while an empty string is still written. It is
        /// virtual, so a subclass can change the rule.
        /// </summary>
        public virtual bool ShouldSerializeCountryCode() { return CountryCode != null; }


        public int? KeepTransactionsFor { get; set; }
        /// <summary>
        /// Leaves KeepTransactionsFor out of the XML when it has no value; a value of 0 is still
        /// written.
        /// </summary>
        public virtual bool ShouldSerializeKeepTransactionsFor() { return KeepTransactionsFor.HasValue; }
        public string OrderPriority { get; set; }
        public TurnoverCollection Turnovers { get; set; }
        public string EoriNumber { get; set; }
        public IncotermsEnum? Incoterms { get; set; }


        /// <summary>
        /// Runs the parameterless constructor first so the child collections exist, then writes the
        /// fields directly. That skips the AccountReference setter, so the reference is kept
        /// without trimming or upper-casing, and a null invoice address replaces the empty Contact
        /// from the field initializer. creditLimit and balance are non-nullable, so both always end
        /// up with a value.
        /// </summary>
        public Customer(string companyName,
                      string accountReference,
                      string vatNumber,
                      double creditLimit,
                      double balance,
                      Contact customerInvoiceAddress,
                      Contact customerDeliveryAddress)
            : this()
        {
            _companyName = companyName;
            _accountReference = accountReference;
            _vatNumber = vatNumber;
            _creditLimit = creditLimit;
            _balance = balance;
            _customerInvoiceAddress = customerInvoiceAddress;
            _customerDeliveryAddress = customerDeliveryAddress;
        }
        /// <summary>
        /// Creates every child collection and an empty Department so callers can add to them
        /// without null checks; LimitedPriceListReferences and CustomerDeliveryAddress are left
        /// null.
        /// </summary>
        public Customer()
        {
            this.Banks = new BankCollection();
            this.Attachments = new AttachmentCollection();
            this.AnalysisCodes = new AnalysisCodeCollection();
            this.Contacts = new ContactCollection();
            this.DeliveryAddresses = new ContactCollection();
            this.Activities = new ActivityCollection();
            this.Groups = new GroupCollection();
            this.Notes = new NoteCollection();
            this.DepartmentInfo = new Department();
            this.Turnovers = new TurnoverCollection();
        }
        /// <summary>
        /// Called by the XML serializer for DepartmentInfo: a null DepartmentInfo is never written,
        /// and a Department is written only when its Name is non-empty or its Reference is
        /// non-null, so one with an empty Name and a null Reference is left out.
        /// </summary>
        public bool ShouldSerializeDepartmentInfo()
        {
            if (DepartmentInfo != null)
            {
                return ((string.IsNullOrEmpty(DepartmentInfo.Name) == false) || (DepartmentInfo.Reference != null));
            }
            return false;
        }
        /// <summary>
        /// Returns the stored company name when it has text, otherwise the invoice address
        /// FullName, or an empty string when that address is null; for example, a null company name
        /// with an address present yields FullName.
        /// </summary>
        public string GetCompanyName()
        {
            if (!string.IsNullOrEmpty(_companyName))
            {
                return _companyName;
            }
            return CustomerInvoiceAddress == null ? string.Empty : CustomerInvoiceAddress.FullName;
        }
        /// <summary>
        /// ?: binds more loosely than ??, so this reads as: companyName empty ? (fullName ?? "") :
        /// companyName. ("X", "Y") stores "X", ("", "Y") stores "Y", and (null, null) stores "", so
        /// the field is never null after this call; unlike the AccountReference setter, nothing is
        /// trimmed.
        /// </summary>
        public void SetCompanyName(string companyName, string fullName)
        {
            _companyName = string.IsNullOrEmpty(companyName) ? fullName ?? string.Empty : companyName;
        }
    }
}
