// Stand-in for the Sage Evolution SDK (Pastel.Evolution): the plain settings of the documents the
// connector sets and reads back; they travel with the object, the stored columns are in Entities.cs.
using System;

namespace Pastel.Evolution
{
    public partial class SalesOrder
    {
        public DeliveryMethod DeliveryMethod { get; set; }
        public Priority OrderPriority { get; set; }
        public OrderStatus OrderStatus { get; set; }
        public int AccountID { get; set; }
        public bool ActiveSalesOpportunity { get; set; }
        public bool AllowInvoiceRounding { get; set; }
        public int BranchID { get; set; }
        public Address DeliverTo { get; set; }
        public DateTime DeliveryDate { get; set; }
        public string DeliveryNote { get; set; }
        public string Description { get; set; }
        public double Discount { get; set; }
        public double DiscountForeign { get; set; }
        public double DiscountLastProcessed { get; set; }
        public double DiscountPercent { get; set; }
        public double DiscountToProcess { get; set; }
        public DateTime DueDate { get; set; }
        public double ExchangeRate { get; set; }
        public string ExternalOrderNo { get; set; }
        public double InvTotRounding { get; set; }
        public double InvTotRoundingForeign { get; set; }
        public DateTime InvoiceDate { get; set; }
        public Address InvoiceTo { get; set; }
        public bool IsLoading { get; set; }
        public bool IsPartialProcessingAllowed { get; set; }
        public bool IsProcessing { get; set; }
        public string MessageLine1 { get; set; }
        public string MessageLine2 { get; set; }
        public string MessageLine3 { get; set; }
        public double OrdTotRounding { get; set; }
        public double OrdTotRoundingForeign { get; set; }
        public DateTime OrderDate { get; set; }
        public int PrintCount { get; set; }
        public bool ProcessOnHold { get; set; }
        public int ProjectID { get; set; }
        public int ProspectID { get; set; }
        public string Reference { get; set; }
        public string Reference2 { get; set; }
        public int RepresentativeID { get; set; }
        public int SettlementTermsID { get; set; }
        public string TaxNumber { get; set; }
        public TaxRate TaxType { get; set; }
        public double TotalDiscountAdjusted { get; set; }
        public double TotalDiscountAdjustedForeign { get; set; }
        public double TotalExclForeign { get; set; }
        public double TotalInclBeforeInvoiceRounding { get; set; }
        public double TotalInclForeign { get; set; }
        public double TotalInclForeignBeforeInvoiceRounding { get; set; }
        public double TotalLastProcessExcl { get; set; }
        public double TotalLastProcessExclForeign { get; set; }
        public double TotalLastProcessIncl { get; set; }
        public double TotalLastProcessInclForeign { get; set; }
        public double TotalLastProcessTax { get; set; }
        public double TotalLastProcessTaxForeign { get; set; }
        public double TotalOutstandingExcl { get; set; }
        public double TotalOutstandingExclForeign { get; set; }
        public double TotalOutstandingIncl { get; set; }
        public double TotalOutstandingInclForeign { get; set; }
        public double TotalOutstandingTax { get; set; }
        public double TotalOutstandingTaxForeign { get; set; }
        public double TotalTaxForeign { get; set; }
        public double TotalToProcessExcl { get; set; }
        public double TotalToProcessExclForeign { get; set; }
        public double TotalToProcessIncl { get; set; }
        public double TotalToProcessInclForeign { get; set; }
        public double TotalToProcessTax { get; set; }
        public double TotalToProcessTaxForeign { get; set; }
        public DocumentType Type { get; set; }
    }
    public partial class OrderDetail
    {
        public int BranchID { get; set; }
        public Lot Lot { get; set; }
        public double Discount { get; set; }
        public double DiscountPercent { get; set; }
        public int JobID { get; set; }
        public string Note { get; set; }
        public GLAccount OverrideCostOfSalesAccount { get; set; }
        public GLAccount OverridePurchaseAccount { get; set; }
        public GLAccount OverrideSalesAccount { get; set; }
        public GLAccount OverrideStockAccount { get; set; }
        public int PriceListNameID { get; set; }
        public int ProjectID { get; set; }
        public int RepresentativeID { get; set; }
        public double Reserved { get; set; }
        public TaxRate TaxType { get; set; }
        public double TotalAdditionalCost { get; set; }
        public double TotalTax { get; set; }
        public double TotalTaxForeign { get; set; }
        public double TotalTaxForeignRaw { get; set; }
        public double TotalTaxRaw { get; set; }
        public double TotalToProcessTax { get; set; }
        public double TotalToProcessTaxForeign { get; set; }
        public double UnitCostPrice { get; set; }
        public int UnitID { get; set; }
        public double UnitSellingPriceForeign { get; set; }
        public Warehouse Warehouse { get; set; }
    }
    public partial class Customer
    {
        public string AccountDescription { get; set; }
        public string Addressee { get; set; }
        public AccountAgeingMethod AgeingMethod { get; set; }
        public int AgentID { get; set; }
        public int AreaID { get; set; }
        public double AutomaticDiscount { get; set; }
        public string BankAccountNo { get; set; }
        public Bank.AccountType BankAccountType { get; set; }
        public string BankBranchCode { get; set; }
        public int BankID { get; set; }
        public string BankReferenceNo { get; set; }
        public int BranchID { get; set; }
        public bool ChargeTax { get; set; }
        public bool CheckTerms { get; set; }
        public string ContactPerson { get; set; }
        public double CreditLimit { get; set; }
        public int CurrencyID { get; set; }
        public int DefaultIncidentTypeID { get; set; }
        public int DefaultPriceListID { get; set; }
        public SettlementTerms DefaultSettlementTerms { get; set; }
        public int DefaultTaxRateID { get; set; }
        public string DeliverTo { get; set; }
        public bool ElectronicDocumentAcceptance { get; set; }
        public bool EmailSourceDocument { get; set; }
        public bool EmailStatement { get; set; }
        public int GroupID { get; set; }
        public string IDNumber { get; set; }
        public string Initials { get; set; }
        public double InterestRate { get; set; }
        public bool IsCashDebtor { get; set; }
        public bool IsOnHold { get; set; }
        public Customer MainAccount { get; set; }
        public Address PhysicalAddress { get; set; }
        public bool PrintSourceDocument { get; set; }
        public bool PrintStatement { get; set; }
        public bool PromptTaxNumber { get; set; }
        public string Registration { get; set; }
        public int SalesRepID { get; set; }
        public double SettlementDiscount { get; set; }
        public string StatementZipPassword { get; set; }
        public string TaxNumber { get; set; }
        public string Telephone2 { get; set; }
        public string Title { get; set; }
        public bool UseEmail { get; set; }
    }
    public partial class CustomerTransaction
    {
        public double ExchangeRate { get; set; }
        public string ExtOrderNo { get; set; }
        public double ForeignAmount { get; set; }
        public double ForeignTax { get; set; }
        public ModuleID ModID { get; set; }
        public GLAccount OverrideCreditAccount { get; set; }
        public GLAccount OverrideDebitAccount { get; set; }
        public bool PostDated { get; set; }
        public int ProjectID { get; set; }
        public string Reference2 { get; set; }
        public int SalesRepID { get; set; }
        public int SettlementTermsID { get; set; }
        public double Tax { get; set; }
        public int TaxRateID { get; set; }
        public int TillID { get; set; }
        public int TransactionType { get; set; }
    }
}
