using System;
using System.ComponentModel;

namespace WeltaFen.Objects
{
    [Serializable]
    public class Supplier : BaseObject
    {
        /// <summary>
        /// Contacts and Banks start as empty collections. AnalysisCodes is not created here and
        /// stays null until assigned.
        /// </summary>
        public Supplier()
            : base()
        {
            this.Contacts = new ContactCollection();
            this.Banks = new BankCollection();
        }

        public Supplier(string companyName, string accountReference, string vatNumber, double creditLimit, double balance, Contact supplierInvoiceAddress, Contact supplierDeliveryAddress)
            : this()
        {
            // Assigns the fields directly and skips the AccountReference setter. A reference
            // passed here is therefore not trimmed or upper-cased, and null or empty is stored as
            // given.
            this._companyName = companyName;
            this._accountReference = accountReference;
            this._vatNumber = vatNumber;
            this._creditLimit = creditLimit;
            this._balance = balance;
            // These replace the default empty Contact instances, so passing null leaves the
            // supplier with no address.
            this._supplierInvoiceAddress = supplierInvoiceAddress;
            this._supplierDeliveryAddress = supplierDeliveryAddress;
        }

        private string _companyName;
        /// <summary>
        /// Gets or sets Company Name.
        /// </summary>
        /// <value>Company Name.</value>
        public string CompanyName
        {
            get { return _companyName; }
            set { _companyName = value; }
        }
        
        /// <summary>
        /// Falls back to the invoice address full name when no company name is set. Returns empty
        /// rather than null when there is no invoice address.
        /// </summary>
        public string GetCompanyName()
        {
            if(!string.IsNullOrEmpty(_companyName))
            {
                return _companyName;
            }
            if (SupplierInvoiceAddress == null)
            {
                return string.Empty;
            }
            return SupplierInvoiceAddress.FullName;
        }

        public void SetCompanyName(string companyName, string fullName)
        {
            // An empty or null company name takes fullName instead. If fullName is also null, the
            // result is an empty string, never null.
            _companyName = string.IsNullOrEmpty(companyName) ? fullName ?? string.Empty : companyName;
        }

        /// <summary>
        /// Unlike GetCompanyName, this falls back to the invoice contact Surname, not FullName. The
        /// two can differ for the same supplier.
        /// </summary>
        public string CompanyNameRef
        {
            get
            {
                if (_companyName != null && _companyName.Length > 0) return _companyName;
                if (SupplierInvoiceAddress != null) return SupplierInvoiceAddress.Surname;
                return string.Empty;
            }
        }

        [Category("Credit Control")]
        [DisplayName("Account Opened")]
        [Description("Date the account was opened.")]
        public DateTime? AccountOpened { get; set; }

        private string _accountReference;
        /// <summary>
        /// Gets or sets Account Reference.
        /// </summary>
        /// <value>Account Reference.</value>
        public string AccountReference
        {
            get { return _accountReference; }
            set 
            {
                // Null or empty values are ignored, so the reference cannot be cleared through
                // this setter. Other values are trimmed and upper-cased, e.g. " ab12 " becomes
                // "AB12".
                if (value != null && value.Length > 0)
                    _accountReference = value.Trim().ToUpper(); 
            }
        }

        private string _vatNumber;
        /// <summary>
        /// Gets or sets Vat Number.
        /// </summary>
        /// <value>Vat Number.</value>
        public string VatNumber
        {
            get { return _vatNumber; }
            set { _vatNumber = value; }
        }

        private double? _creditLimit;
        /// <summary>
        /// Gets or sets Credit Limit.
        /// </summary>
        /// <value>Credit Limit.</value>
        public double? CreditLimit
        {
            get { return _creditLimit; }
            set { _creditLimit = value; }
        }

        private double? _balance;
        /// <summary>
        /// Gets or sets Balance.
        /// </summary>
        /// <value>Balance.</value>
        [ReadOnly(true)]
        public double? Balance
        {
            get { return _balance; }
            set { _balance = value; }
        }

        /// <summary>
        /// Starts as an empty Contact, so Name and Email work on a new supplier. A null is possible
        /// only after assignment.
        /// </summary>
        private Contact _supplierInvoiceAddress = new Contact();
        /// <summary>
        /// Gets or sets Supplier Invoice Address.
        /// </summary>
        /// <value>Supplier Invoice Address.</value>
        public Contact SupplierInvoiceAddress
        {
            get { return _supplierInvoiceAddress; }
            set { _supplierInvoiceAddress = value; }
        }

        private Contact _supplierDeliveryAddress = new Contact();
        /// <summary>
        /// Gets or sets Supplier Delivery Address.
        /// </summary>
        /// <value>Supplier Delivery Address.</value>
        public Contact SupplierDeliveryAddress
        {
            get { return _supplierDeliveryAddress; }
            set { _supplierDeliveryAddress = value; }
        }

        /// <summary>
        /// Gets Name.
        /// </summary>
        /// <value>Name.</value>
        public string Name
        {
            get
            {
                // Reads the invoice address, not CompanyName, so this can differ from
                // GetCompanyName.
                if (SupplierInvoiceAddress != null) return SupplierInvoiceAddress.FullName;
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets Email.
        /// </summary>
        /// <value>Email.</value>
        public string Email
        {
            get
            {
                if (SupplierInvoiceAddress != null) return SupplierInvoiceAddress.Email;
                return string.Empty;
            }
        }

        [Category("Purchase")]
        [DisplayName("ChargeCredit")]
        [Description("Can Charge Credit")]
        public bool? ChargeCredit { get; set; }

        private string _currency;
        /// <summary>
        /// Gets or sets Currency.
        /// </summary>
        /// <value>Currency.</value>
        public string Currency
        {
            get { return _currency; }
            set { _currency = value; }
        }

        /// <summary>
        /// Defaults to true, not null, unlike the other flags here.
        /// </summary>
        private bool? _termsAgreed = true;
        /// <summary>
        /// Gets or sets TermsAgreed.
        /// </summary>
        /// <value>TermsAgreed.</value>
        public bool? TermsAgreed
        {
            get { return _termsAgreed; }
            set { _termsAgreed = value; }
        }

        private bool? _accountOnHold;
        /// <summary>
        /// Gets or sets AccountOnHold.
        /// </summary>
        /// <value>AccountOnHold.</value>
        [Category("Credit Control")]
        [DisplayName("Account On Hold")]
        [Description("If the account is on hold.")]
        public bool? AccountOnHold
        {
            get { return _accountOnHold; }
            set { _accountOnHold = value; }
        }

        private bool? _isActive;
        /// <summary>
        /// Gets or sets AccountIsActive.
        /// </summary>
        /// <value>AccountIsActive.</value>
        public bool? IsActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        private string _priceListReference;
        /// <summary>
        /// Gets or sets PriceListReference.
        /// </summary>
        /// <value>PriceListReference.</value>
        public string PriceListReference
        {
            get { return _priceListReference; }
            set { _priceListReference = value; }
        }

        private short? _accountStatus;
        /// <summary>
        /// Gets or sets AccountStatus.
        /// </summary>
        /// <value>AccountStatus.</value>
        public short? AccountStatus
        {
            get { return _accountStatus; }
            set { _accountStatus = value; }
        }

        private bool? _priority;
        /// <summary>
        /// Gets or sets AccountPriority.
        /// </summary>
        /// <value>AccountPriority.</value>
        public bool? Priority
        {
            get { return _priority; }
            set { _priority = value; }
        }

        private string _shortName;
        /// <summary>
        /// Gets or sets ShortName.
        /// </summary>
        /// <value>ShortName.</value>
        [Category("Details")]
        [DisplayName("Short Name")]
        [Description("Supplier short name.")]
        public string ShortName
        {
            get { return _shortName; }
            set { _shortName = value; }
        }

        private string _nominalCode;
        /// <summary>
        /// Gets or sets NominalCode.
        /// </summary>
        /// <value>NominalCode.</value>
        [Category("Defaults")]
        [DisplayName("Nominal Code")]
        [Description("Nominal code of Supplier.")]
        public string NominalCode
        {
            get { return _nominalCode; }
            set { _nominalCode = value; }
        }

        private string _costCentre;
        /// <summary>
        /// Gets or sets CostCentre.
        /// </summary>
        /// <value>CostCentre.</value>
         [Category("Defaults")]
        [DisplayName("Cost Centre")]
        [Description("Cost centre of Supplier.")]
        public string CostCentre
        {
            get { return _costCentre; }
            set { _costCentre = value; }
        }

        private string _department;
        /// <summary>
        /// Gets or sets Department.
        /// </summary>
        /// <value>Department.</value>
        [Category("Defaults")]
        [DisplayName("Department")]
        [Description("Department of Supplier.")]
        public string Department
        {
            get { return _department; }
            set { _department = value; }
        }

        private Department _departmentInfo;
        /// <summary>
        /// department info
        /// </summary>
        [Category("Defaults")]
        [DisplayName("DepartmentInfo")]
        [Description("Department information of Supplier")]
        public Department DepartmentInfo
        {
            get { return _departmentInfo; }
            set { _departmentInfo = value; }
        }

        /// <summary>
        /// Gets or sets FixedDiscount.
        /// </summary>
        /// <value>FixedDiscount.</value>
        [Category("Defaults")]
        [DisplayName("Fixed Discount")]
        [Description("The fixed discount to apply to the supplier.")]
        public double? FixedDiscount { get; set; }


        /// <summary>
        /// Gets or sets Analysis1.
        /// </summary>
        /// <value>Analysis1.</value>
        [Category("Defaults")]
        [DisplayName("Analysis1")]
        [Description("Analysis code 1 of supplier.")]
        public string Analysis1 { get; set; }

        /// <summary>
        /// Gets or sets Analysis2.
        /// </summary>
        /// <value>Analysis2.</value>
        [Category("Defaults")]
        [DisplayName("Analysis2")]
        [Description("Analysis code 2 of supplier.")]
        public string Analysis2 { get; set; }

        /// <summary>
        /// Gets or sets Analysis3.
        /// </summary>
        /// <value>Analysis3.</value>
        [Category("Defaults")]
        [DisplayName("Analysis3")]
        [Description("Analysis code 3 of supplier.")]
        public string Analysis3 { get; set; }

        /// <summary>
        /// Gets or sets Analysis4.
        /// </summary>
        /// <value>Analysis4.</value>
        [Category("Defaults")]
        [DisplayName("Analysis4")]
        [Description("Analysis code 4 of supplier.")]
        public string Analysis4 { get; set; }

        /// <summary>
        /// Gets or sets Analysis5.
        /// </summary>
        /// <value>Analysis5.</value>
         [Category("Defaults")]
        [DisplayName("Analysis5")]
        [Description("Analysis code 5 of supplier.")]
        public string Analysis5 { get; set; }

        /// <summary>
        /// Gets or sets Analysis6.
        /// </summary>
        /// <value>Analysis6.</value>
         [Category("Defaults")]
        [DisplayName("Analysis6")]
        [Description("Analysis code 6 of supplier.")]
        public string Analysis6 { get; set; }


        /// <summary>
        /// Gets or sets Memo.
        /// </summary>
        /// <value>Memo.</value>
        [Category("Memo")]
        [DisplayName("Memo")]
        [Description("Supplier memo field.")]
        public string Memo { get; set; }


        /// <summary>
        /// Gets or sets OverrideNominalCode.
        /// </summary>
        /// <value>OverrideNominalCode.</value>
        [Category("Defaults")]
        [DisplayName("Override Nominal Code")]
        [Description("Indicates if the supplier nominal code should override over nominal codes.")]
        public bool? OverrideNominalCode { get; set; }


        /// <summary>
        /// Gets or sets OverrideTaxCode.
        /// </summary>
        /// <value>OverrideTaxCode.</value>
        [Category("Defaults")]
        [DisplayName("Override Tax Code")]
        [Description("Indicates if the supplier tax code should override default purchase tax code.")]
        public bool? OverrideTaxCode { get; set; }


        /// <summary>
        /// Gets or sets PaymentDays.
        /// </summary>
        /// <value>PaymentDays.</value>
        [Category("Credit Control")]
        [DisplayName("Payment Days")]
        [Description("The payment days of the supplier.")]
        public short? PaymentDays{ get; set; }


        /// <summary>
        /// Gets or sets PaymentDueFrom.
        /// </summary>
        /// <value>PaymentDueFrom.</value>
        [Category("Credit Control")]
        [DisplayName("Payment Due From")]
        [Description("The payment due from of the supplier.")]
        public PaymentDueFromEnum? PaymentDueFrom{ get; set; }


        /// <summary>
        /// Gets or sets RestrictMailing.
        /// </summary>
        /// <value>RestrictMailing.</value>
         [Category("Sales")]
        [DisplayName("RestrictMailing")]
        [Description("Restrict Mailing")]
        public bool? RestrictMailing { get; set; }


        /// <summary>
        /// Gets or sets SendElectronicInvoice.
        /// </summary>
        /// <value>SendElectronicInvoice.</value>
        [Category("Details")]
        [DisplayName("Send Electronic Invoice")]
        [Description("Send Invoices to this supplier via Email.")]
        public bool? SendElectronicInvoice { get; set; }


        /// <summary>
        /// Gets or sets SendElectronicLetter.
        /// </summary>
        /// <value>SendElectronicLetter.</value>
        [Category("Details")]
        [DisplayName("Send Electronic Letters")]
        [Description("Send Letters to this supplier via Email.")]
        public bool? SendElectronicLetter { get; set; }


        /// <summary>
        /// Gets or sets SettlementDays.
        /// </summary>
        /// <value>SettlementDays.</value>
        [Category("Credit Control")]
        [DisplayName("Settlement Days")]
        [Description("The settlement days of the supplier.")]
        public short? SettlementDays{ get; set; }


        /// <summary>
        /// Gets or sets SettlementDiscount.
        /// </summary>
        /// <value>SettlementDiscount.</value>
         [Category("Credit Control")]
        [DisplayName("Settlement Discount")]
        [Description("The settlement discount of the supplier.")]
        public double? SettlementDiscount { get; set; }


        /// <summary>
        /// Gets or sets Terms.
        /// </summary>
        /// <value>Terms.</value>
         [Category("Credit Control")]
        [DisplayName("Terms")]
        [Description("The terms of the supplier.")]
        public string Terms { get; set; }

        public ContactCollection Contacts { get; set; }

        /// <summary>
        /// Supplies default tax code
        /// </summary>
        private int? _taxCode;
        /// <summary> 
        /// Gets or sets TaxCode.
        /// </summary>
        /// <value>TaxCode.</value>
        public int? TaxCode
        {
            get { return _taxCode; }
            set { _taxCode = value; }
        }

        private string _paymentGroupDescription;
        /// <summary>
        /// Description of payment group.
        /// </summary>
        public string PaymentGroupDescription
        {
            get { return _paymentGroupDescription; }
            set { _paymentGroupDescription = value; }
        }

        private short? _paymentGroup;
        /// <summary>
        /// Gets or sets PaymentGroup.
        /// </summary>
        /// <value>PaymentGroup.</value>
        public short? PaymentGroup
        {
            get { return _paymentGroup; }
            set { _paymentGroup = value; }
        }

        /// <summary>
        /// Bank collection
        /// </summary>
        [Category("Banks")]
        [DisplayName("Banks")]
        [Description("Collection of bank of the supplier.")]
        public BankCollection Banks { get; set; }

        /// <summary>
        /// Collection of analysis codes
        /// </summary>
        [Category("Defaults")]
        [DisplayName("Analysis Codes")]
        [Description("Analysis codes collection of the customer.")]
        public AnalysisCodeCollection AnalysisCodes { get; set; }

        /// <summary>
        /// Gets or sets CountryCode.
        /// </summary>
        /// <value>CountryCode.</value>
        public string CountryCode { get; set; }
        /// <summary>
        /// Returns true if the countryCode needs to be
        /// serialized.
        /// </summary>
        public virtual bool ShouldSerializeCountryCode()
        {
            // Only null is omitted from XML. An empty string is still written.
            return CountryCode != null;
        }

        public int? KeepTransactionsFor { get; set; }
        public virtual bool ShouldSerializeKeepTransactionsFor()
        {
            // Omits the element when no value is set, so a stored 0 is still written.
            return KeepTransactionsFor.HasValue;
        }

        public string EoriNumber { get; set; }

        public IncotermsEnum? Incoterms { get; set; }

        /// <summary>
        /// DepartmentInfo is written only when it has a non-empty Name or any non-null Reference.
        /// An object with an empty name and a null reference is left out.
        /// </summary>
        public bool ShouldSerializeDepartmentInfo()
        {
            return (DepartmentInfo != null && 
                (string.IsNullOrEmpty(DepartmentInfo.Name) == false || DepartmentInfo.Reference != null));
        }
    }
}
