// Stands in for the Sage Intacct SDK's record functions: customers, vendors, contacts, items,
// order entry and purchasing transactions, invoices and bills. Each sends the fields its caller set,
// under the element names of the object's fields (e.g. DISPLAYCONTACT/MAILADDRESS/CITY), with its
// lines inside their entries element.
using System;
using System.Collections.Generic;

namespace Intacct.SDK.Functions.AccountsReceivable
{
    public abstract class AbstractCustomer : AbstractRecordFunction
    {
        [Field("CUSTOMERID")] public string CustomerId { get; set; }
        [Field("DISPLAYCONTACT/MAILADDRESS/ADDRESS1")] public string AddressLine1 { get; set; }
        [Field("DISPLAYCONTACT/MAILADDRESS/ADDRESS2")] public string AddressLine2 { get; set; }
        [Field("SUPDOCID")] public string AttachmentsId { get; set; }
        [Field("BILLTO/CONTACTNAME")] public string BillToContactName { get; set; }
        [Field("DISPLAYCONTACT/CELLPHONE")] public string CellularPhoneNo { get; set; }
        [Field("DISPLAYCONTACT/MAILADDRESS/CITY")] public string City { get; set; }
        [Field("COMMENTS")] public string Comments { get; set; }
        [Field("DISPLAYCONTACT/COMPANYNAME")] public string CompanyName { get; set; }
        [Field("DISPLAYCONTACT/TAXGROUP")] public string ContactTaxGroupName { get; set; }
        [Field("DISPLAYCONTACT/MAILADDRESS/COUNTRY")] public string Country { get; set; }
        [Field("CREDITLIMIT")] public decimal? CreditLimit { get; set; }
        [Field("NAME")] public string CustomerName { get; set; }
        [Field("CUSTTYPE")] public string CustomerTypeId { get; set; }
        [Field("CURRENCY")] public string DefaultCurrency { get; set; }
        [Field("CUSTMESSAGEID")] public string DefaultInvoiceMessage { get; set; }
        [Field("ARACCOUNT")] public string DefaultRevenueGlAccountNo { get; set; }
        [Field("DELIVERY_OPTIONS")] public string DeliveryMethod { get; set; }
        [Field("HIDEDISPLAYCONTACT")] public bool? ExcludedFromContactList { get; set; }
        [Field("DISPLAYCONTACT/FAX")] public string FaxNo { get; set; }
        [Field("DISPLAYCONTACT/FIRSTNAME")] public string FirstName { get; set; }
        [Field("GLGROUP")] public string GlGroupName { get; set; }
        [Field("DISPLAYCONTACT/MAILADDRESS/COUNTRYCODE")] public string IsoCountryCode { get; set; }
        [Field("DISPLAYCONTACT/LASTNAME")] public string LastName { get; set; }
        [Field("DISPLAYCONTACT/MIDDLENAME")] public string MiddleName { get; set; }
        [Field("OFFSETGLACCOUNTNO")] public string OffsetArGlAccountNo { get; set; }
        [Field("ONETIME")] public bool? OneTime { get; set; }
        [Field("ONHOLD")] public bool? OnHold { get; set; }
        [Field("DISPLAYCONTACT/PAGER")] public string PagerNo { get; set; }
        [Field("PARENTID")] public string ParentCustomerId { get; set; }
        [Field("TERMNAME")] public string PaymentTerm { get; set; }
        [Field("DISPLAYCONTACT/PREFIX")] public string Prefix { get; set; }
        [Field("DISPLAYCONTACT/CONTACTNAME")] public string PrimaryContactName { get; set; }
        [Field("DISPLAYCONTACT/EMAIL1")] public string PrimaryEmailAddress { get; set; }
        [Field("DISPLAYCONTACT/PHONE1")] public string PrimaryPhoneNo { get; set; }
        [Field("DISPLAYCONTACT/URL1")] public string PrimaryUrl { get; set; }
        [Field("DISPLAYCONTACT/PRINTAS")] public string PrintAs { get; set; }
        [Field("PRINTOPTIONARINVOICETEMPLATENAME")] public string PrintOptionArInvoiceTemplateName { get; set; }
        [Field("PRINTOPTIONSOEADJUSTMENTTEMPLATENAME")] public string PrintOptionOeAdjustmentTemplateName { get; set; }
        [Field("PRINTOPTIONOEINVOICETEMPLATENAME")] public string PrintOptionOeInvoiceTemplateName { get; set; }
        [Field("PRINTOPTIONOELISTTEMPLATENAME")] public string PrintOptionOeListTemplateName { get; set; }
        [Field("PRINTOPTIONOEORDERTEMPLATENAME")] public string PrintOptionOeOrderTemplateName { get; set; }
        [Field("PRINTOPTIONOEOTHERTEMPLATE")] public string PrintOptionOeOtherTemplateName { get; set; }
        [Field("PRINTOPTION0EQUOTETEMPLATENAME")] public string PrintOptionOeQuoteTemplateName { get; set; }
        [Field("RESALENUMBER")] public string ResaleNumber { get; set; }
        [Field("RESTRICTIONTYPE")] public string RestrictionType { get; set; }
        [Field("CUSTREPID")] public string SalesRepEmployeeId { get; set; }
        [Field("DISPLAYCONTACT/EMAIL2")] public string SecondaryEmailAddress { get; set; }
        [Field("DISPLAYCONTACT/PHONE2")] public string SecondaryPhoneNo { get; set; }
        [Field("DISPLAYCONTACT/URL2")] public string SecondaryUrl { get; set; }
        [Field("SHIPPINGMETHOD")] public string ShippingMethod { get; set; }
        [Field("SHIPTO/CONTACTNAME")] public string ShipToContactName { get; set; }
        [Field("DISPLAYCONTACT/MAILADDRESS/STATE")] public string StateProvince { get; set; }
        [Field("DISPLAYCONTACT/TAXABLE")] public bool? Taxable { get; set; }
        [Field("DISPLAYCONTACT/TAXID")] public string TaxId { get; set; }
        [Field("TERRITORYID")] public string TerritoryId { get; set; }
        [Field("DISPLAYCONTACT/MAILADDRESS/ZIP")] public string ZipPostalCode { get; set; }
        [Field("STATUS")] public bool? Active { get; set; }
        [Field("CUSTOMERCONTACTS/customerentitycontacts")] public List<Company.ContactListInfo> ContactList { get; } = new List<Company.ContactListInfo>();

        protected AbstractCustomer(string controlId = null) : base(controlId)
        {
        }

        internal override string ObjectName => "CUSTOMER";
    }

    public class CustomerCreate : AbstractCustomer
    {
        public CustomerCreate(string controlId = null) : base(controlId)
        {
        }

        internal override string Verb => "create";
    }

    public class CustomerUpdate : AbstractCustomer
    {
        public CustomerUpdate(string controlId = null) : base(controlId)
        {
        }

        internal override string Verb => "update";
    }

    public abstract class AbstractInvoice : AbstractRecordFunction
    {
        [Field("RECORDNO")] public int? RecordNo { get; set; }
        [Field("CUSTOMERID")] public string CustomerId { get; set; }
        [Field("RECORDID")] public string InvoiceNumber { get; set; }
        [Field("ACTION")] public string Action { get; set; }
        [Field("SUPDOCID")] public string AttachmentsId { get; set; }
        [Field("BASECURR")] public string BaseCurrency { get; set; }
        [Field("BILLTO/CONTACTNAME")] public string BillToContactName { get; set; }
        [Field("DESCRIPTION")] public string Description { get; set; }
        [Field("DONOTPOSTTOGL")] public bool? DoNotPostToGl { get; set; }
        [Field("WHENDUE")] public DateTime? DueDate { get; set; }
        [Field("EXCH_RATE_DATE")] public DateTime? ExchangeRateDate { get; set; }
        [Field("EXCH_RATE_TYPE_ID")] public string ExchangeRateType { get; set; }
        [Field("EXCHANGE_RATE")] public decimal? ExchangeRateValue { get; set; }
        [Field("EXTERNALID")] public string ExternalId { get; set; }
        [Field("WHENPOSTED")] public DateTime? GlPostingDate { get; set; }
        [Field("ONHOLD")] public bool? OnHold { get; set; }
        [Field("TERMNAME")] public string PaymentTerm { get; set; }
        [Field("DOCNUMBER")] public string ReferenceNumber { get; set; }
        [Field("SHIPTO/CONTACTNAME")] public string ShipToContactName { get; set; }
        [Field("PRBATCHKEY")] public int? SummaryRecordNo { get; set; }
        [Field("TAXSOLUTIONID")] public string TaxSolutionId { get; set; }
        [Field("CURRENCY")] public string TransactionCurrency { get; set; }
        [Field("WHENCREATED")] public DateTime? TransactionDate { get; set; }
        [Field("ARINVOICEITEMS/arinvoiceitem")] public List<AbstractInvoiceLine> Lines { get; } = new List<AbstractInvoiceLine>();

        protected AbstractInvoice(string controlId = null) : base(controlId)
        {
        }

        internal override string ObjectName => "ARINVOICE";
    }

    public class InvoiceCreate : AbstractInvoice
    {
        public InvoiceCreate(string controlId = null) : base(controlId)
        {
        }

        internal override string Verb => "create";
    }

    public class InvoiceUpdate : AbstractInvoice
    {
        public InvoiceUpdate(string controlId = null) : base(controlId)
        {
        }

        internal override string Verb => "update";
    }

    public abstract class AbstractInvoiceLine : AbstractLine
    {
        [Field("ACCOUNTLABEL")] public string AccountLabel { get; set; }
        [Field("ACCOUNTNO")] public string GlAccountNumber { get; set; }
        [Field("ALLOCATIONID")] public string AllocationId { get; set; }
        [Field("CLASSID")] public string ClassId { get; set; }
        [Field("CONTRACTID")] public string ContractId { get; set; }
        [Field("CUSTOMERID")] public string CustomerId { get; set; }
        [Field("DEFERREDREVACCTNO")] public string DeferredRevGlAccountNo { get; set; }
        [Field("DEPARTMENTID")] public string DepartmentId { get; set; }
        [Field("EMPLOYEEID")] public string EmployeeId { get; set; }
        [Field("ITEMID")] public string ItemId { get; set; }
        [Field("LOCATIONID")] public string LocationId { get; set; }
        [Field("MEMO")] public string Memo { get; set; }
        [Field("OFFSETGLACCOUNTNO")] public string OffsetGlAccountNumber { get; set; }
        [Field("PROJECTID")] public string ProjectId { get; set; }
        [Field("REVRECENDDATE")] public DateTime? RevRecEndDate { get; set; }
        [Field("REVRECSTARTDATE")] public DateTime? RevRecStartDate { get; set; }
        [Field("REVRECTEMPLATE")] public string RevRecTemplateId { get; set; }
        [Field("AMOUNT")] public decimal? TransactionAmount { get; set; }
        [Field("TOTALDUE")] public decimal? TotalDue { get; set; }
        [Field("VENDORID")] public string VendorId { get; set; }
        [Field("WAREHOUSEID")] public string WarehouseId { get; set; }
    }

    public class InvoiceLineCreate : AbstractInvoiceLine
    {
    }

    public class InvoiceLineUpdate : AbstractInvoiceLine
    {
        [Field("LINE_NO")] public int LineNo { get; set; }
    }
}

namespace Intacct.SDK.Functions.AccountsPayable
{
    public abstract class AbstractVendor : AbstractRecordFunction
    {
        [Field("VENDORID")] public string VendorId { get; set; }
        [Field("DISPLAYCONTACT/MAILADDRESS/ADDRESS1")] public string AddressLine1 { get; set; }
        [Field("DISPLAYCONTACT/MAILADDRESS/ADDRESS2")] public string AddressLine2 { get; set; }
        [Field("SUPDOCID")] public string AttachmentsId { get; set; }
        [Field("DISPLAYCONTACT/CELLPHONE")] public string CellularPhoneNo { get; set; }
        [Field("DISPLAYCONTACT/MAILADDRESS/CITY")] public string City { get; set; }
        [Field("COMMENTS")] public string Comments { get; set; }
        [Field("DISPLAYCONTACT/COMPANYNAME")] public string CompanyName { get; set; }
        [Field("DISPLAYCONTACT/TAXGROUP")] public string ContactTaxGroupName { get; set; }
        [Field("DISPLAYCONTACT/MAILADDRESS/COUNTRY")] public string Country { get; set; }
        [Field("CREDITLIMIT")] public decimal? CreditLimit { get; set; }
        [Field("CURRENCY")] public string DefaultCurrency { get; set; }
        [Field("APACCOUNT")] public string DefaultExpenseGlAccountNo { get; set; }
        [Field("DONOTCUTCHECK")] public bool? DoNotPay { get; set; }
        [Field("HIDEDISPLAYCONTACT")] public bool? ExcludedFromContactList { get; set; }
        [Field("DISPLAYCONTACT/FAX")] public string FaxNo { get; set; }
        [Field("DISPLAYCONTACT/FIRSTNAME")] public string FirstName { get; set; }
        [Field("FORM1099BOX")] public string Form1099Box { get; set; }
        [Field("FORM1099TYPE")] public string Form1099Type { get; set; }
        [Field("GLGROUP")] public string GlGroupName { get; set; }
        [Field("DISPLAYCONTACT/MAILADDRESS/COUNTRYCODE")] public string IsoCountryCode { get; set; }
        [Field("DISPLAYCONTACT/LASTNAME")] public string LastName { get; set; }
        [Field("DISPLAYCONTACT/MIDDLENAME")] public string MiddleName { get; set; }
        [Field("ONETIME")] public bool? OneTime { get; set; }
        [Field("ONHOLD")] public bool? OnHold { get; set; }
        [Field("DISPLAYCONTACT/PAGER")] public string PagerNo { get; set; }
        [Field("PARENTID")] public string ParentVendorId { get; set; }
        [Field("PAYMENTPRIORITY")] public string PaymentPriority { get; set; }
        [Field("TERMNAME")] public string PaymentTerm { get; set; }
        [Field("PAYTO/CONTACTNAME")] public string PayToContactName { get; set; }
        [Field("DISPLAYCONTACT/PREFIX")] public string Prefix { get; set; }
        [Field("DISPLAYCONTACT/CONTACTNAME")] public string PrimaryContactName { get; set; }
        [Field("DISPLAYCONTACT/EMAIL1")] public string PrimaryEmailAddress { get; set; }
        [Field("DISPLAYCONTACT/PHONE1")] public string PrimaryPhoneNo { get; set; }
        [Field("DISPLAYCONTACT/URL1")] public string PrimaryUrl { get; set; }
        [Field("DISPLAYCONTACT/PRINTAS")] public string PrintAs { get; set; }
        [Field("RESTRICTIONTYPE")] public string RestrictionType { get; set; }
        [Field("RETURNTO/CONTACTNAME")] public string ReturnToContactName { get; set; }
        [Field("DISPLAYCONTACT/EMAIL2")] public string SecondaryEmailAddress { get; set; }
        [Field("DISPLAYCONTACT/PHONE2")] public string SecondaryPhoneNo { get; set; }
        [Field("DISPLAYCONTACT/URL2")] public string SecondaryUrl { get; set; }
        [Field("DISPLAYCONTACT/MAILADDRESS/STATE")] public string StateProvince { get; set; }
        [Field("DISPLAYCONTACT/TAXABLE")] public bool? Taxable { get; set; }
        [Field("DISPLAYCONTACT/TAXID")] public string TaxId { get; set; }
        [Field("VENDORACCOUNTNO")] public string VendorAccountNo { get; set; }
        [Field("BILLINGTYPE")] public string VendorBillingType { get; set; }
        [Field("NAME")] public string VendorName { get; set; }
        [Field("VENDORTYPEID")] public string VendorTypeId { get; set; }
        [Field("DISPLAYCONTACT/MAILADDRESS/ZIP")] public string ZipPostalCode { get; set; }
        [Field("STATUS")] public bool? Active { get; set; }
        [Field("VENDORCONTACTS/vendorentitycontacts")] public List<Company.ContactListInfo> ContactList { get; } = new List<Company.ContactListInfo>();

        protected AbstractVendor(string controlId = null) : base(controlId)
        {
        }

        internal override string ObjectName => "VENDOR";
    }

    public class VendorCreate : AbstractVendor
    {
        public VendorCreate(string controlId = null) : base(controlId)
        {
        }

        internal override string Verb => "create";
    }

    public class VendorUpdate : AbstractVendor
    {
        public VendorUpdate(string controlId = null) : base(controlId)
        {
        }

        internal override string Verb => "update";
    }

    public abstract class AbstractBill : AbstractRecordFunction
    {
        [Field("RECORDNO")] public int? RecordNo { get; set; }
        [Field("VENDORID")] public string VendorId { get; set; }
        [Field("RECORDID")] public string BillNumber { get; set; }
        [Field("ACTION")] public string Action { get; set; }
        [Field("SUPDOCID")] public string AttachmentsId { get; set; }
        [Field("BASECURR")] public string BaseCurrency { get; set; }
        [Field("PAYTO/CONTACTNAME")] public string PayToContactName { get; set; }
        [Field("DESCRIPTION")] public string Description { get; set; }
        [Field("DONOTPOSTTOGL")] public bool? DoNotPostToGL { get; set; }
        [Field("WHENDUE")] public DateTime? DueDate { get; set; }
        [Field("EXCH_RATE_DATE")] public DateTime? ExchangeRateDate { get; set; }
        [Field("EXCH_RATE_TYPE_ID")] public string ExchangeRateType { get; set; }
        [Field("EXCHANGE_RATE")] public decimal? ExchangeRateValue { get; set; }
        [Field("EXTERNALID")] public string ExternalId { get; set; }
        [Field("WHENPOSTED")] public DateTime? GlPostingDate { get; set; }
        [Field("ONHOLD")] public bool? OnHold { get; set; }
        [Field("TERMNAME")] public string PaymentTerm { get; set; }
        [Field("DOCNUMBER")] public string ReferenceNumber { get; set; }
        [Field("RETURNTO/CONTACTNAME")] public string ReturnToContactName { get; set; }
        [Field("PRBATCHKEY")] public int? SummaryRecordNo { get; set; }
        [Field("CURRENCY")] public string TransactionCurrency { get; set; }
        [Field("WHENCREATED")] public DateTime? TransactionDate { get; set; }
        [Field("APBILLITEMS/apbillitem")] public List<AbstractBillLine> Lines { get; } = new List<AbstractBillLine>();

        protected AbstractBill(string controlId = null) : base(controlId)
        {
        }

        internal override string ObjectName => "APBILL";
    }

    public class BillCreate : AbstractBill
    {
        public BillCreate(string controlId = null) : base(controlId)
        {
        }

        internal override string Verb => "create";
    }

    public class BillUpdate : AbstractBill
    {
        public BillUpdate(string controlId = null) : base(controlId)
        {
        }

        internal override string Verb => "update";
    }

    public abstract class AbstractBillLine : AbstractLine
    {
        [Field("ACCOUNTLABEL")] public string AccountLabel { get; set; }
        [Field("ACCOUNTNO")] public string GlAccountNumber { get; set; }
        [Field("ALLOCATIONID")] public string AllocationId { get; set; }
        [Field("CLASSID")] public string ClassId { get; set; }
        [Field("CONTRACTID")] public string ContractId { get; set; }
        [Field("CUSTOMERID")] public string CustomerId { get; set; }
        [Field("DEPARTMENTID")] public string DepartmentId { get; set; }
        [Field("EMPLOYEEID")] public string EmployeeId { get; set; }
        [Field("ITEMID")] public string ItemId { get; set; }
        [Field("LOCATIONID")] public string LocationId { get; set; }
        [Field("MEMO")] public string Memo { get; set; }
        [Field("OFFSETGLACCOUNTNO")] public string OffsetGlAccountNumber { get; set; }
        [Field("PROJECTID")] public string ProjectId { get; set; }
        [Field("AMOUNT")] public decimal? TransactionAmount { get; set; }
        [Field("VENDORID")] public string VendorId { get; set; }
        [Field("WAREHOUSEID")] public string WarehouseId { get; set; }
        [Field("BILLABLE")] public bool? Billable { get; set; }
        [Field("FORM1099")] public bool? Form1099 { get; set; }
        [Field("TASKID")] public string TaskId { get; set; }
    }

    public class BillLineCreate : AbstractBillLine
    {
    }

    public class BillLineUpdate : AbstractBillLine
    {
        [Field("LINE_NO")] public int LineNo { get; set; }
    }
}

namespace Intacct.SDK.Functions.Company
{
    public abstract class AbstractContact : AbstractRecordFunction
    {
        [Field("MAILADDRESS/ADDRESS1")] public string AddressLine1 { get; set; }
        [Field("MAILADDRESS/ADDRESS2")] public string AddressLine2 { get; set; }
        [Field("CELLPHONE")] public string CellularPhoneNo { get; set; }
        [Field("MAILADDRESS/CITY")] public string City { get; set; }
        [Field("COMPANYNAME")] public string CompanyName { get; set; }
        [Field("TAXGROUP")] public string ContactTaxGroupName { get; set; }
        [Field("MAILADDRESS/COUNTRY")] public string Country { get; set; }
        [Field("CONTACTNAME")] public string ContactName { get; set; }
        [Field("FAX")] public string FaxNo { get; set; }
        [Field("FIRSTNAME")] public string FirstName { get; set; }
        [Field("MAILADDRESS/COUNTRYCODE")] public string IsoCountryCode { get; set; }
        [Field("LASTNAME")] public string LastName { get; set; }
        [Field("MIDDLENAME")] public string MiddleName { get; set; }
        [Field("PAGER")] public string PagerNo { get; set; }
        [Field("PREFIX")] public string Prefix { get; set; }
        [Field("EMAIL1")] public string PrimaryEmailAddress { get; set; }
        [Field("PHONE1")] public string PrimaryPhoneNo { get; set; }
        [Field("URL1")] public string PrimaryUrl { get; set; }
        [Field("PRINTAS")] public string PrintAs { get; set; }
        [Field("EMAIL2")] public string SecondaryEmailAddress { get; set; }
        [Field("PHONE2")] public string SecondaryPhoneNo { get; set; }
        [Field("URL2")] public string SecondaryUrl { get; set; }
        [Field("MAILADDRESS/STATE")] public string StateProvince { get; set; }
        [Field("TAXABLE")] public bool? Taxable { get; set; }
        [Field("TAXID")] public string TaxId { get; set; }
        [Field("MAILADDRESS/ZIP")] public string ZipPostalCode { get; set; }
        [Field("STATUS")] public bool? Active { get; set; }

        protected AbstractContact(string controlId = null) : base(controlId)
        {
        }

        internal override string ObjectName => "CONTACT";
    }

    public class ContactCreate : AbstractContact
    {
        public ContactCreate(string controlId = null) : base(controlId)
        {
        }

        internal override string Verb => "create";
    }

    public class ContactUpdate : AbstractContact
    {
        public ContactUpdate(string controlId = null) : base(controlId)
        {
        }

        internal override string Verb => "update";
    }

    public class ContactListInfo
    {
        [Field("CATEGORYNAME")] public string CategoryName { get; set; }
        [Field("NAME")] public string Contact { get; set; }
    }
}

namespace Intacct.SDK.Functions.InventoryControl
{
    public abstract class AbstractItem : AbstractRecordFunction
    {
        [Field("OFFSETPOGLACCOUNTKEY")] public string ApGlAccountNo { get; set; }
        [Field("OFFSETOEGLACCOUNTKEY")] public string ArGlAccountNo { get; set; }
        [Field("BASEPRICE")] public decimal? BasePrice { get; set; }
        [Field("ENABLE_BINS")] public bool? BinTrackingEnabled { get; set; }
        [Field("COGSACCTKEY")] public string CogsGlAccountNo { get; set; }
        [Field("COST_METHOD")] public string CostMethod { get; set; }
        [Field("RENEWALMACROID")] public string DefaultRenewalMacroId { get; set; }
        [Field("DEFAULTREVRECTEMPLKEY")] public string DefaultRevRecTemplateId { get; set; }
        [Field("DEFERREDREVACCTKEY")] public string DeferredRevGlAccountNo { get; set; }
        [Field("EXPENSEACCTKEY")] public string ExpenseGlAccountNo { get; set; }
        [Field("EXTENDED_DESCRIPTION")] public string ExtendedDescription { get; set; }
        [Field("INVACCTKEY")] public string InventoryGlAccountNo { get; set; }
        [Field("GLGROUP")] public string ItemGlGroupName { get; set; }
        [Field("ITEMID")] public string ItemId { get; set; }
        [Field("NAME")] public string ItemName { get; set; }
        [Field("HASSTARTENDDATES")] public bool? ItemStartEndDateEnabled { get; set; }
        [Field("TAXGROUP")] public string ItemTaxGroupName { get; set; }
        [Field("REVPRINTING")] public string KitPrintFormat { get; set; }
        [Field("REVPOSTING")] public string KitRevenuePosting { get; set; }
        [Field("LOT_CATEGORYKEY")] public string LotCategory { get; set; }
        [Field("ENABLE_LOT_CATEGORY")] public bool? LotTrackingEnabled { get; set; }
        [Field("NOTE")] public string Note { get; set; }
        [Field("TOTALPERIODS")] public int? NumberOfPeriods { get; set; }
        [Field("TERMPERIOD")] public string PeriodsMeasuredIn { get; set; }
        [Field("PRODUCTLINEID")] public string ProductLineId { get; set; }
        [Field("COMPUTEFORSHORTTERM")] public bool? ProratePriceAllowed { get; set; }
        [Field("PODESCRIPTION")] public string PurchasingDescription { get; set; }
        [Field("INCOMEACCTKEY")] public string RevenueGlAccountNo { get; set; }
        [Field("SODESCRIPTION")] public string SalesDescription { get; set; }
        [Field("SERIAL_MASKKEY")] public string SerialNumberMask { get; set; }
        [Field("ENABLE_SERIALNO")] public bool? SerialTrackingEnabled { get; set; }
        [Field("SHIP_WEIGHT")] public decimal? ShippingWeight { get; set; }
        [Field("STANDARD_COST")] public decimal? StandardCost { get; set; }
        [Field("SUBSTITUTEID")] public string SubstituteItemId { get; set; }
        [Field("TAXABLE")] public bool? Taxable { get; set; }
        [Field("INV_PRECISION")] public int? UnitCostPrecisionInventory { get; set; }
        [Field("PO_PRECISION")] public int? UnitCostPrecisionPurchasing { get; set; }
        [Field("SO_PRECISION")] public int? UnitCostPrecisionSales { get; set; }
        [Field("UOMGRP")] public string UnitOfMeasure { get; set; }
        [Field("UPC")] public string Upc { get; set; }
        [Field("VSOECATEGORY")] public string VsoeCategory { get; set; }
        [Field("VSOEREVDEFSTATUS")] public string VsoeDefaultDeferralStatus { get; set; }
        [Field("VSOEDLVRSTATUS")] public string VsoeDefaultDeliveryStatus { get; set; }
        [Field("STATUS")] public bool? Active { get; set; }

        protected AbstractItem(string controlId = null) : base(controlId)
        {
        }

        internal override string ObjectName => "ITEM";
    }

    public class ItemCreate : AbstractItem
    {
        [Field("ITEMTYPE")] public string ItemType { get; set; }

        public ItemCreate(string controlId = null) : base(controlId)
        {
        }

        internal override string Verb => "create";
    }

    public class ItemUpdate : AbstractItem
    {
        public ItemUpdate(string controlId = null) : base(controlId)
        {
        }

        internal override string Verb => "update";
    }
}

namespace Intacct.SDK.Functions.OrderEntry
{
    public abstract class AbstractOrderEntryTransaction : AbstractRecordFunction
    {
        [Field("DOCID")] public string TransactionId { get; set; }
        [Field("SUPDOCID")] public string AttachmentsId { get; set; }
        [Field("BASECURR")] public string BaseCurrency { get; set; }
        [Field("BILLTO/CONTACTNAME")] public string BillToContactName { get; set; }
        [Field("CUSTVENDID")] public string CustomerId { get; set; }
        [Field("CREATEDFROM")] public string CreatedFrom { get; set; }
        [Field("DOCNO")] public string DocumentNumber { get; set; }
        [Field("WHENDUE")] public DateTime? DueDate { get; set; }
        [Field("EXCHRATEDATE")] public DateTime? ExchangeRateDate { get; set; }
        [Field("EXCHRATETYPE")] public string ExchangeRateType { get; set; }
        [Field("EXCHRATE")] public decimal? ExchangeRateValue { get; set; }
        [Field("WHENPOSTED")] public DateTime? GlPostingDate { get; set; }
        [Field("MESSAGE")] public string Message { get; set; }
        [Field("ORIGDOCDATE")] public DateTime? OriginalDocumentDate { get; set; }
        [Field("TERM/NAME")] public string PaymentTerm { get; set; }
        [Field("PROJECTID")] public string ProjectId { get; set; }
        [Field("PONUMBER")] public string ReferenceNumber { get; set; }
        [Field("SHIPPINGMETHOD")] public string ShippingMethod { get; set; }
        [Field("SHIPTO/CONTACTNAME")] public string ShipToContactName { get; set; }
        [Field("STATE")] public string State { get; set; }
        [Field("CURRENCY")] public string TransactionCurrency { get; set; }
        [Field("WHENCREATED")] public DateTime? TransactionDate { get; set; }
        [Field("DOCPARID")] public string TransactionDefinition { get; set; }
        [Field("SODOCUMENTENTRIES/sodocumententry")] public List<AbstractOrderEntryTransactionLine> Lines { get; } = new List<AbstractOrderEntryTransactionLine>();

        protected AbstractOrderEntryTransaction(string controlId = null) : base(controlId)
        {
        }

        internal override string ObjectName => "SODOCUMENT";
    }

    public class OrderEntryTransactionCreate : AbstractOrderEntryTransaction
    {
        public OrderEntryTransactionCreate(string controlId = null) : base(controlId)
        {
        }

        internal override string Verb => "create";
    }

    public class OrderEntryTransactionUpdate : AbstractOrderEntryTransaction
    {
        public OrderEntryTransactionUpdate(string controlId = null) : base(controlId)
        {
        }

        internal override string Verb => "update";
    }

    public abstract class AbstractOrderEntryTransactionLine : AbstractLine
    {
        [Field("BILLINGTEMPLATE")] public string BillingTemplate { get; set; }
        [Field("BUNDLENUMBER")] public string BundleNumber { get; set; }
        [Field("CLASSID")] public string ClassId { get; set; }
        [Field("CONTRACTID")] public string ContractId { get; set; }
        [Field("CUSTOMERID")] public string CustomerId { get; set; }
        [Field("DEPARTMENTID")] public string DepartmentId { get; set; }
        [Field("DISCOUNTPERCENT")] public decimal? DiscountPercent { get; set; }
        [Field("DISCOUNT_MEMO")] public string DiscountSurchargeMemo { get; set; }
        [Field("DROPSHIP")] public bool? DropShip { get; set; }
        [Field("EMPLOYEEID")] public string EmployeeId { get; set; }
        [Field("ITEMDESC")] public string ItemDescription { get; set; }
        [Field("ITEMID")] public string ItemId { get; set; }
        [Field("SHIPTO/CONTACTNAME")] public string LineShipToContactName { get; set; }
        [Field("LINELEVELSIMPLETAXTYPE")] public string LineLevelSimpleTaxType { get; set; }
        [Field("LOCATIONID")] public string LocationId { get; set; }
        [Field("MEMO")] public string Memo { get; set; }
        [Field("PRICE")] public decimal? Price { get; set; }
        [Field("PROJECTID")] public string ProjectId { get; set; }
        [Field("QUANTITY")] public decimal? Quantity { get; set; }
        [Field("RENEWALMACRO")] public string RenewalMacro { get; set; }
        [Field("REVRECENDDATE")] public DateTime? RevRecEndDate { get; set; }
        [Field("REVRECSTARTDATE")] public DateTime? RevRecStartDate { get; set; }
        [Field("REVRECTEMPLATE")] public string RevRecTemplate { get; set; }
        [Field("TASKID")] public string TaskNumber { get; set; }
        [Field("TAXABLE")] public bool? Taxable { get; set; }
        [Field("UNIT")] public string Unit { get; set; }
        [Field("VENDORID")] public string VendorId { get; set; }
        [Field("WAREHOUSEID")] public string WarehouseId { get; set; }
    }

    public class OrderEntryTransactionLineCreate : AbstractOrderEntryTransactionLine
    {
    }

    public class OrderEntryTransactionLineUpdate : AbstractOrderEntryTransactionLine
    {
        [Field("LINE_NO")] public int LineNo { get; set; }
    }
}

namespace Intacct.SDK.Functions.Purchasing
{
    public abstract class AbstractPurchasingTransaction : AbstractRecordFunction
    {
        [Field("DOCID")] public string DocumentId { get; set; }
        [Field("SUPDOCID")] public string AttachmentsId { get; set; }
        [Field("BASECURR")] public string BaseCurrency { get; set; }
        [Field("CREATEDFROM")] public string CreatedFrom { get; set; }
        [Field("DELIVERTO/CONTACTNAME")] public string DeliverToContactName { get; set; }
        [Field("DOCNO")] public string DocumentNumber { get; set; }
        [Field("WHENDUE")] public DateTime? DueDate { get; set; }
        [Field("EXCHRATEDATE")] public DateTime? ExchangeRateDate { get; set; }
        [Field("EXCHRATETYPE")] public string ExchangeRateType { get; set; }
        [Field("EXCHRATE")] public decimal? ExchangeRateValue { get; set; }
        [Field("WHENPOSTED")] public DateTime? GlPostingDate { get; set; }
        [Field("MESSAGE")] public string Message { get; set; }
        [Field("ORIGDOCDATE")] public DateTime? OriginalDocumentDate { get; set; }
        [Field("TERM/NAME")] public string PaymentTerm { get; set; }
        [Field("BILLTO/CONTACTNAME")] public string PayToContactName { get; set; }
        [Field("PROJECTID")] public string ProjectId { get; set; }
        [Field("PONUMBER")] public string ReferenceNumber { get; set; }
        [Field("SHIPTO/CONTACTNAME")] public string ReturnToContactName { get; set; }
        [Field("SHIPVIA")] public string ShippingMethod { get; set; }
        [Field("STATE")] public string State { get; set; }
        [Field("CURRENCY")] public string TransactionCurrency { get; set; }
        [Field("WHENCREATED")] public DateTime? TransactionDate { get; set; }
        [Field("DOCPARID")] public string TransactionDefinition { get; set; }
        [Field("VENDORDOCNUMBER")] public string VendorDocNumber { get; set; }
        [Field("CUSTVENDID")] public string VendorId { get; set; }
        [Field("PODOCUMENTENTRIES/podocumententry")] public List<AbstractPurchasingTransactionLine> Lines { get; } = new List<AbstractPurchasingTransactionLine>();

        protected AbstractPurchasingTransaction(string controlId = null) : base(controlId)
        {
        }

        internal override string ObjectName => "PODOCUMENT";
    }

    public class PurchasingTransactionCreate : AbstractPurchasingTransaction
    {
        public PurchasingTransactionCreate(string controlId = null) : base(controlId)
        {
        }

        internal override string Verb => "create";
    }

    public class PurchasingTransactionUpdate : AbstractPurchasingTransaction
    {
        public PurchasingTransactionUpdate(string controlId = null) : base(controlId)
        {
        }

        internal override string Verb => "update";
    }

    public abstract class AbstractPurchasingTransactionLine : AbstractLine
    {
        [Field("BILLABLE")] public bool? Billable { get; set; }
        [Field("CLASSID")] public string ClassId { get; set; }
        [Field("CONTRACTID")] public string ContractId { get; set; }
        [Field("CUSTOMERID")] public string CustomerId { get; set; }
        [Field("DEPARTMENTID")] public string DepartmentId { get; set; }
        [Field("EMPLOYEEID")] public string EmployeeId { get; set; }
        [Field("FORM1099")] public bool? Form1099 { get; set; }
        [Field("FORM1099BOX")] public string Form1099Box { get; set; }
        [Field("FORM1099TYPE")] public string Form1099Type { get; set; }
        [Field("ITEMDESC")] public string ItemDescription { get; set; }
        [Field("ITEMID")] public string ItemId { get; set; }
        [Field("DELIVERTO/CONTACTNAME")] public string LineDeliverToContactName { get; set; }
        [Field("LINELEVELSIMPLETAXTYPE")] public string LineLevelSimpleTaxType { get; set; }
        [Field("LOCATIONID")] public string LocationId { get; set; }
        [Field("MEMO")] public string Memo { get; set; }
        [Field("OVERRIDETAXAMOUNT")] public decimal? OverrideTaxAmount { get; set; }
        [Field("PRICE")] public decimal? Price { get; set; }
        [Field("PROJECTID")] public string ProjectId { get; set; }
        [Field("QUANTITY")] public decimal? Quantity { get; set; }
        [Field("TAXABLE")] public bool? Taxable { get; set; }
        [Field("UNIT")] public string Unit { get; set; }
        [Field("VENDORID")] public string VendorId { get; set; }
        [Field("WAREHOUSEID")] public string WarehouseId { get; set; }
    }

    public class PurchasingTransactionLineCreate : AbstractPurchasingTransactionLine
    {
    }

    public class PurchasingTransactionLineUpdate : AbstractPurchasingTransactionLine
    {
        [Field("LINE_NO")] public int LineNo { get; set; }
    }
}
