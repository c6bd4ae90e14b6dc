// Stand-in for the Sage 200 SDK (Sage.Accounting): the members of Sage.Accounting the Sage 200 parts call.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting
{
	public partial class PersistentSOPOrderReturn
	{
		/// <summary>The document's status record (its key is the status); the business object reads it as DocumentStatusEnum.</summary>
		public Sage.Accounting.Details.DocumentStatus DocumentStatus { get { var status = new Sage.Accounting.Details.DocumentStatus(); status.Row["DocumentStatusID"] = Get<long>("DocumentStatus"); return status; } }
		public bool IsComplete { get => Get<bool>("IsComplete"); set => Set("IsComplete", value); }
		public Sage.Accounting.Details.Lines Lines => Children<Sage.Accounting.Details.Lines>();
		public string Priority { get => Get<string>("Priority"); set => Set("Priority", value); }
		public Sage.Accounting.Details.DocumentType DocumentType { get => Owned<Sage.Accounting.Details.DocumentType>("DocumentType"); set => SetOwned("DocumentType", value); }
		public Sage.Accounting.Details.LinesReadyToPrint LinesReadyToPrint => new Sage.Accounting.Details.LinesReadyToPrint { Document = this };
		public string CreateAdditionalChargeInvoiceCredit { get => Get<string>("CreateAdditionalChargeInvoiceCredit"); set => Set("CreateAdditionalChargeInvoiceCredit", value); }
		public void Post() { }
		public string DocumentNo { get => Get<string>("DocumentNo"); set => Set("DocumentNo", value); }
		public string CustomerDocumentNo { get => Get<string>("CustomerDocumentNo"); set => Set("CustomerDocumentNo", value); }
		public DateTime DocumentDate { get => Get<DateTime>("DocumentDate"); set => Set("DocumentDate", value); }
		/// <summary>The document's customer; setting it gives the document the customer's currency, as the accounts program does.</summary>
		public Sage.Accounting.SalesLedger.Customer Customer { get => GetRef<Sage.Accounting.SalesLedger.Customer>("SLCustomerAccountID"); set { SetRef("SLCustomerAccountID", value); SetRef("CurrencyID", value?.CustomerAccount.Currency); } }
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public Sage.Accounting.Stock.Warehouse Warehouse { get => GetRef<Sage.Accounting.Stock.Warehouse>(TableOf(typeof(Sage.Accounting.Stock.Warehouse)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.Stock.Warehouse)) + "ID", value); }
		public decimal ExchangeRate { get => Get<decimal>("ExchangeRate"); set => Set("ExchangeRate", value); }
		public DateTime RequestedDeliveryDate { get; set; }
		public DateTime PromisedDeliveryDate { get => Get<DateTime>("PromisedDeliveryDate"); set => Set("PromisedDeliveryDate", value); }
		public bool ArePricesTaxInclusive { get => Get<bool>("ArePricesTaxInclusive"); set => Set("ArePricesTaxInclusive", value); }
		public string DocumentCreatedBy { get => Get<string>("DocumentCreatedBy"); set => Set("DocumentCreatedBy", value); }
		public Sage.Accounting.SystemManager.FinancialCurrency Currency { get => GetRef<Sage.Accounting.SystemManager.FinancialCurrency>("CurrencyID"); set => SetRef("CurrencyID", value); }
		public decimal SettlementDiscPercent { get => Get<decimal>("SettlementDiscPercent"); set => Set("SettlementDiscPercent", value); }
		public short SettlementDiscountDays { get => Get<short>("SettlementDiscountDays"); set => Set("SettlementDiscountDays", value); }
		public decimal DocumentDiscountPercent { get => Get<decimal>("DocumentDiscountPercent"); set => Set("DocumentDiscountPercent", value); }
		public Sage.Accounting.PersistentSOPDespatchReceipts SOPDespatchReceipts => V12Children.Of<Sage.Accounting.PersistentSOPDespatchReceipts>(this, "SOPOrderReturnID");
		public bool PaymentWithOrder { get => Get<bool>("PaymentWithOrder"); set => Set("PaymentWithOrder", value); }
		public string PaymentReference { get => Get<string>("PaymentReference"); set => Set("PaymentReference", value); }
		public decimal PaymentValue { get => Get<decimal>("PaymentValue"); set => Set("PaymentValue", value); }
		public Sage.Accounting.PersistentCashAcctInvoiceAddress CashAcctInvoiceAddress { get => GetRef<Sage.Accounting.PersistentCashAcctInvoiceAddress>("CashAcctInvoiceAddressID"); set => SetRef("CashAcctInvoiceAddressID", value); }
		public bool UseInvoiceAddress { get => Get<bool>("UseInvoiceAddress"); set => Set("UseInvoiceAddress", value); }
		public Sage.Accounting.PersistentSOPDocDelAddresss SOPDocDelAddresss => V12Children.Of<Sage.Accounting.PersistentSOPDocDelAddresss>(this, "SOPOrderReturnID");
		public Sage.Accounting.SOP.SOPOrderReturnLines SOPOrderReturnLines => Children<Sage.Accounting.SOP.SOPOrderReturnLines>();
		public DateTime DateTimeCreated { get => Get<DateTime>("DateTimeCreated"); set => Set("DateTimeCreated", value); }
		public string AnalysisCode1 { get => Get<string>("AnalysisCode1"); set => Set("AnalysisCode1", value); }
		public string AnalysisCode2 { get => Get<string>("AnalysisCode2"); set => Set("AnalysisCode2", value); }
		public string AnalysisCode3 { get => Get<string>("AnalysisCode3"); set => Set("AnalysisCode3", value); }
		public string AnalysisCode4 { get => Get<string>("AnalysisCode4"); set => Set("AnalysisCode4", value); }
		public string AnalysisCode5 { get => Get<string>("AnalysisCode5"); set => Set("AnalysisCode5", value); }
		public string AnalysisCode6 { get => Get<string>("AnalysisCode6"); set => Set("AnalysisCode6", value); }
		public string AnalysisCode7 { get => Get<string>("AnalysisCode7"); set => Set("AnalysisCode7", value); }
		public string AnalysisCode8 { get => Get<string>("AnalysisCode8"); set => Set("AnalysisCode8", value); }
		public string AnalysisCode9 { get => Get<string>("AnalysisCode9"); set => Set("AnalysisCode9", value); }
		public string AnalysisCode10 { get => Get<string>("AnalysisCode10"); set => Set("AnalysisCode10", value); }
		public string AnalysisCode11 { get => Get<string>("AnalysisCode11"); set => Set("AnalysisCode11", value); }
		public string AnalysisCode12 { get => Get<string>("AnalysisCode12"); set => Set("AnalysisCode12", value); }
		public string AnalysisCode13 { get => Get<string>("AnalysisCode13"); set => Set("AnalysisCode13", value); }
		public string AnalysisCode14 { get => Get<string>("AnalysisCode14"); set => Set("AnalysisCode14", value); }
		public string AnalysisCode15 { get => Get<string>("AnalysisCode15"); set => Set("AnalysisCode15", value); }
		public string AnalysisCode16 { get => Get<string>("AnalysisCode16"); set => Set("AnalysisCode16", value); }
		public string AnalysisCode17 { get => Get<string>("AnalysisCode17"); set => Set("AnalysisCode17", value); }
		public string AnalysisCode18 { get => Get<string>("AnalysisCode18"); set => Set("AnalysisCode18", value); }
		public string AnalysisCode19 { get => Get<string>("AnalysisCode19"); set => Set("AnalysisCode19", value); }
		public string AnalysisCode20 { get => Get<string>("AnalysisCode20"); set => Set("AnalysisCode20", value); }
		public void Cancel() { }
		public Sage.Accounting.SOP.SOPLedger SOPLedger { get => GetRef<Sage.Accounting.SOP.SOPLedger>(TableOf(typeof(Sage.Accounting.SOP.SOPLedger)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.SOP.SOPLedger)) + "ID", value); }
		public bool ReadyForInvoicePrint { get => Get<bool>("ReadyForInvoicePrint"); set => Set("ReadyForInvoicePrint", value); }
		public Sage.Accounting.SOP.SOPOrderEntryTypeEnum EntryType { get => Get<Sage.Accounting.SOP.SOPOrderEntryTypeEnum>("EntryType"); set => Set("EntryType", value); }
		public Sage.Accounting.SalesLedger.CustomerAccountTypeEnum CustomerType { get => Get<Sage.Accounting.SalesLedger.CustomerAccountTypeEnum>("CustomerType"); set => Set("CustomerType", value); }
		public Sage.Accounting.Details.SOPDocDelAddress SOPDocDelAddress { get => Owned<Sage.Accounting.Details.SOPDocDelAddress>("SOPDocDelAddress"); set => SetOwned("SOPDocDelAddress", value); }
		public void CalculateValues() { }
		public decimal SubtotalGoodsValue { get => Get<decimal>("SubtotalGoodsValue"); set => Set("SubtotalGoodsValue", value); }
		public Sage.Accounting.PriceBook.DiscountOrSurchargeTypeEnum DiscountOrSurchargeType { get => Get<Sage.Accounting.PriceBook.DiscountOrSurchargeTypeEnum>("DiscountOrSurchargeType"); set => Set("DiscountOrSurchargeType", value); }
		public decimal DocumentDiscountPercentValue { get => Get<decimal>("DocumentDiscountPercentValue"); set => Set("DocumentDiscountPercentValue", value); }
		public void UnlockChildren() { }
		public Sage.Accounting.Common.DocumentPrintStatusEnum DocumentPrintStatus { get => Get<Sage.Accounting.Common.DocumentPrintStatusEnum>("DocumentPrintStatus"); set => Set("DocumentPrintStatus", value); }
		public decimal TotalGrossValue { get => Get<decimal>("TotalGrossValue"); set => Set("TotalGrossValue", value); }
		public Sage.Accounting.Details.SOPUserPermission SOPUserPermission { get => Owned<Sage.Accounting.Details.SOPUserPermission>("SOPUserPermission"); set => SetOwned("SOPUserPermission", value); }
		public DbKey CustomerDbKey { get => Get<DbKey>("CustomerDbKey"); set => Set("CustomerDbKey", value); }
	}

	public partial class PersistentSOPOrderReturnLine
	{
		public string ItemCode { get => Get<string>("ItemCode"); set => Set("ItemCode", value); }
		public int PrintSequenceNumber { get => Get<int>("PrintSequenceNumber"); set => Set("PrintSequenceNumber", value); }
		public string ItemDescription { get => Get<string>("ItemDescription"); set => Set("ItemDescription", value); }
		public decimal LineQuantity { get => Get<decimal>("LineQuantity"); set => Set("LineQuantity", value); }
		public decimal AllocatedQuantity { get => Get<decimal>("AllocatedQuantity"); set => Set("AllocatedQuantity", value); }
		public decimal DespatchReceiptQuantity { get => Get<decimal>("DespatchReceiptQuantity"); set => Set("DespatchReceiptQuantity", value); }
		public Sage.Accounting.TaxModule.TaxCode TaxCode { get => GetRef<Sage.Accounting.TaxModule.TaxCode>(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID", value); }
		public decimal UnitSellingPrice { get => Get<decimal>("UnitSellingPrice"); set => Set("UnitSellingPrice", value); }
		public decimal UnitDiscountValue { get => Get<decimal>("UnitDiscountValue"); set => Set("UnitDiscountValue", value); }
		public decimal UnitDiscountPercent { get => Get<decimal>("UnitDiscountPercent"); set => Set("UnitDiscountPercent", value); }
		public decimal CostPrice { get => Get<decimal>("CostPrice"); set => Set("CostPrice", value); }
		public string NominalAccountRef { get => Get<string>("NominalAccountRef"); set => Set("NominalAccountRef", value); }
		public string NominalCostCentre { get => Get<string>("NominalCostCentre"); set => Set("NominalCostCentre", value); }
		public string NominalDepartment { get => Get<string>("NominalDepartment"); set => Set("NominalDepartment", value); }
		public Sage.Accounting.Details.LineType LineType { get => Owned<Sage.Accounting.Details.LineType>("LineType"); set => SetOwned("LineType", value); }
		public Sage.Accounting.Details.SOPOrderFulfilmentMethod SOPOrderFulfilmentMethod { get => Owned<Sage.Accounting.Details.SOPOrderFulfilmentMethod>("SOPOrderFulfilmentMethod"); set => SetOwned("SOPOrderFulfilmentMethod", value); }
		public DateTime PromisedDeliveryDate { get => Get<DateTime>("PromisedDeliveryDate"); set => Set("PromisedDeliveryDate", value); }
		public DateTime RequestedDeliveryDate { get; set; }
		public decimal LineTotalValue { get => Get<decimal>("LineTotalValue"); set => Set("LineTotalValue", value); }
		public decimal LineTaxValue { get => Get<decimal>("LineTaxValue"); set => Set("LineTaxValue", value); }
		public bool ShowOnCustomerDocs { get => Get<bool>("ShowOnCustomerDocs"); set => Set("ShowOnCustomerDocs", value); }
		public Sage.Accounting.Details.ShowOnPickingListType ShowOnPickingListType { get => Owned<Sage.Accounting.Details.ShowOnPickingListType>("ShowOnPickingListType"); set => SetOwned("ShowOnPickingListType", value); }
		public Sage.Accounting.POP.POPOrderReturnLine POPOrderReturnLine { get => GetRef<Sage.Accounting.POP.POPOrderReturnLine>(TableOf(typeof(Sage.Accounting.POP.POPOrderReturnLine)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.POP.POPOrderReturnLine)) + "ID", value); }
		public Sage.Accounting.PersistentSOPDespatchReceiptLines SOPDespatchReceiptLines => V12Children.Of<Sage.Accounting.PersistentSOPDespatchReceiptLines>(this, "SOPOrderReturnLineID");
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public Sage.Accounting.Details.SOPStandardItemLink SOPStandardItemLink { get => Owned<Sage.Accounting.Details.SOPStandardItemLink>("SOPStandardItemLink"); set => SetOwned("SOPStandardItemLink", value); }
		public string AnalysisCode1 { get => Get<string>("AnalysisCode1"); set => Set("AnalysisCode1", value); }
		public string AnalysisCode2 { get => Get<string>("AnalysisCode2"); set => Set("AnalysisCode2", value); }
		public string AnalysisCode3 { get => Get<string>("AnalysisCode3"); set => Set("AnalysisCode3", value); }
		public string AnalysisCode4 { get => Get<string>("AnalysisCode4"); set => Set("AnalysisCode4", value); }
		public string AnalysisCode5 { get => Get<string>("AnalysisCode5"); set => Set("AnalysisCode5", value); }
		public string AnalysisCode6 { get => Get<string>("AnalysisCode6"); set => Set("AnalysisCode6", value); }
		public string AnalysisCode7 { get => Get<string>("AnalysisCode7"); set => Set("AnalysisCode7", value); }
		public string AnalysisCode8 { get => Get<string>("AnalysisCode8"); set => Set("AnalysisCode8", value); }
		public string AnalysisCode9 { get => Get<string>("AnalysisCode9"); set => Set("AnalysisCode9", value); }
		public string AnalysisCode10 { get => Get<string>("AnalysisCode10"); set => Set("AnalysisCode10", value); }
		public string AnalysisCode11 { get => Get<string>("AnalysisCode11"); set => Set("AnalysisCode11", value); }
		public string AnalysisCode12 { get => Get<string>("AnalysisCode12"); set => Set("AnalysisCode12", value); }
		public string AnalysisCode13 { get => Get<string>("AnalysisCode13"); set => Set("AnalysisCode13", value); }
		public string AnalysisCode14 { get => Get<string>("AnalysisCode14"); set => Set("AnalysisCode14", value); }
		public string AnalysisCode15 { get => Get<string>("AnalysisCode15"); set => Set("AnalysisCode15", value); }
		public string AnalysisCode16 { get => Get<string>("AnalysisCode16"); set => Set("AnalysisCode16", value); }
		public string AnalysisCode17 { get => Get<string>("AnalysisCode17"); set => Set("AnalysisCode17", value); }
		public string AnalysisCode18 { get => Get<string>("AnalysisCode18"); set => Set("AnalysisCode18", value); }
		public string AnalysisCode19 { get => Get<string>("AnalysisCode19"); set => Set("AnalysisCode19", value); }
		public string AnalysisCode20 { get => Get<string>("AnalysisCode20"); set => Set("AnalysisCode20", value); }
		public bool HasPOPOrder { get => Get<bool>("HasPOPOrder"); set => Set("HasPOPOrder", value); }
		public Sage.Accounting.SOP.SOPOrderReturn SOPOrderReturn { get => GetRef<Sage.Accounting.SOP.SOPOrderReturn>(TableOf(typeof(Sage.Accounting.SOP.SOPOrderReturn)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.SOP.SOPOrderReturn)) + "ID", value); }
		public string LineDescription { get => Get<string>("LineDescription"); set => Set("LineDescription", value); }
		public bool IsComplete { get => Get<bool>("IsComplete"); set => Set("IsComplete", value); }
		public decimal InvoiceCreditQuantity { get => Get<decimal>("InvoiceCreditQuantity"); set => Set("InvoiceCreditQuantity", value); }
		public Sage.Accounting.NominalLedger.NominalSpecification NominalSpecification { get => GetRef<Sage.Accounting.NominalLedger.NominalSpecification>(TableOf(typeof(Sage.Accounting.NominalLedger.NominalSpecification)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.NominalLedger.NominalSpecification)) + "ID", value); }
	}

	public partial class PersistentPOPOrderReturnLine
	{
		public string ItemCode { get => Get<string>("ItemCode"); set => Set("ItemCode", value); }
		public int PrintSequenceNumber { get => Get<int>("PrintSequenceNumber"); set => Set("PrintSequenceNumber", value); }
		public static DbKey POPOrderReturnLineDbKey { get; set; }
		public Sage.Accounting.TaxModule.TaxCode TaxCode { get => GetRef<Sage.Accounting.TaxModule.TaxCode>(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID", value); }
	}

	public partial class PersistentCustomer
	{
		public string CustomerAccountNumber { get => Get<string>("CustomerAccountNumber"); set => Set("CustomerAccountNumber", value); }
		public decimal AccountBalance { get => Get<decimal>("AccountBalance"); set => Set("AccountBalance", value); }
		public string CustomerAccountName { get => Get<string>("CustomerAccountName"); set => Set("CustomerAccountName", value); }
		public decimal CreditLimit { get => Get<decimal>("CreditLimit"); set => Set("CreditLimit", value); }
		public string CreditReference { get => Get<string>("CreditReference"); set => Set("CreditReference", value); }
		public string DefaultNominalAccountNumber { get => Get<string>("DefaultNominalAccountNumber"); set => Set("DefaultNominalAccountNumber", value); }
		public string DefaultNominalCostCentre { get => Get<string>("DefaultNominalCostCentre"); set => Set("DefaultNominalCostCentre", value); }
		public string DefaultNominalDepartment { get => Get<string>("DefaultNominalDepartment"); set => Set("DefaultNominalDepartment", value); }
		public string TaxRegistrationNumber { get => Get<string>("TaxRegistrationNumber"); set => Set("TaxRegistrationNumber", value); }
		public int MonthsToKeepTransactionsFor { get => Get<int>("MonthsToKeepTransactionsFor"); set => Set("MonthsToKeepTransactionsFor", value); }
		/// <summary>The customer's default tax code (the tax code its DefaultTaxCodeID names).</summary>
		public Sage.Accounting.Details.DefaultSYSTaxRate DefaultSYSTaxRate => GetRef<Sage.Accounting.Details.DefaultSYSTaxRate>("DefaultTaxCodeID");
		public bool UseTaxCodeAsDefault { get => Get<bool>("UseTaxCodeAsDefault"); set => Set("UseTaxCodeAsDefault", value); }
		public Sage.Accounting.Details.SYSCurrency SYSCurrency { get => Owned<Sage.Accounting.Details.SYSCurrency>("SYSCurrency"); set => SetOwned("SYSCurrency", value); }
		public Sage.Accounting.Details.SYSCountryCode SYSCountryCode { get => Owned<Sage.Accounting.Details.SYSCountryCode>("SYSCountryCode"); set => SetOwned("SYSCountryCode", value); }
		public string CustomerAccountShortName { get => Get<string>("CustomerAccountShortName"); set => Set("CustomerAccountShortName", value); }
		public bool? TermsAgreed { get => Get<bool?>("TermsAgreed"); set => Set("TermsAgreed", value); }
		public string TradingTerms { get => Get<string>("TradingTerms"); set => Set("TradingTerms", value); }
		public Sage.Accounting.PriceBook.PriceBand PriceBand { get => GetRef<Sage.Accounting.PriceBook.PriceBand>(TableOf(typeof(Sage.Accounting.PriceBook.PriceBand)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.PriceBook.PriceBand)) + "ID", value); }
		public Sage.Accounting.Details.CustomerDiscountGroup CustomerDiscountGroup { get => Owned<Sage.Accounting.Details.CustomerDiscountGroup>("CustomerDiscountGroup"); set => SetOwned("CustomerDiscountGroup", value); }
		public Sage.Accounting.Details.OrderValueDiscount OrderValueDiscount { get => Owned<Sage.Accounting.Details.OrderValueDiscount>("OrderValueDiscount"); set => SetOwned("OrderValueDiscount", value); }
		public DateTime? AccountOpened { get => Get<DateTime?>("AccountOpened"); set => Set("AccountOpened", value); }
		public bool AccountIsOnHold { get => Get<bool>("AccountIsOnHold"); set => Set("AccountIsOnHold", value); }
		public string AnalysisCode1 { get => Get<string>("AnalysisCode1"); set => Set("AnalysisCode1", value); }
		public string AnalysisCode2 { get => Get<string>("AnalysisCode2"); set => Set("AnalysisCode2", value); }
		public string AnalysisCode3 { get => Get<string>("AnalysisCode3"); set => Set("AnalysisCode3", value); }
		public DbKey SYSAccountTypeDbKey { get => Get<DbKey>("SYSAccountTypeDbKey"); set => Set("SYSAccountTypeDbKey", value); }
		public decimal EarlySettlementDiscountPercent { get => Get<decimal>("EarlySettlementDiscountPercent"); set => Set("EarlySettlementDiscountPercent", value); }
		public short DaysEarlySettlementDiscApplies { get => Get<short>("DaysEarlySettlementDiscApplies"); set => Set("DaysEarlySettlementDiscApplies", value); }
		public decimal InvoiceLineDiscountPercent { get => Get<decimal>("InvoiceLineDiscountPercent"); set => Set("InvoiceLineDiscountPercent", value); }
		public short PaymentTermsInDays { get => Get<short>("PaymentTermsInDays"); set => Set("PaymentTermsInDays", value); }
		public Sage.Accounting.PersistentSLAccountMemos SLAccountMemos => Children<Sage.Accounting.PersistentSLAccountMemos>();
		public DateTime? LastCreditReview { get => Get<DateTime?>("LastCreditReview"); set => Set("LastCreditReview", value); }
		public DateTime? NextCreditReview { get => Get<DateTime?>("NextCreditReview"); set => Set("NextCreditReview", value); }
		public DateTime ApplicationDate { get => Get<DateTime>("ApplicationDate"); set => Set("ApplicationDate", value); }
		public DateTime DateReceived { get => Get<DateTime>("DateReceived"); set => Set("DateReceived", value); }
		public string DefaultOrderPriority { get => Get<string>("DefaultOrderPriority"); set => Set("DefaultOrderPriority", value); }
		public string DUNSCode { get => Get<string>("DUNSCode"); set => Set("DUNSCode", value); }
		public Sage.Accounting.Details.SLCustomerContacts SLCustomerContacts => _slCustomerContacts ?? (_slCustomerContacts = Children<Sage.Accounting.Details.SLCustomerContacts>());
		public Sage.Accounting.PersistentCustDeliveryAddresss CustDeliveryAddresss => _custDeliveryAddresss ?? (_custDeliveryAddresss = Children<Sage.Accounting.PersistentCustDeliveryAddresss>());
		public Sage.Accounting.PersistentSLCustomerPeriodValues SLCustomerPeriodValues => Children<Sage.Accounting.PersistentSLCustomerPeriodValues>();
		public Sage.Accounting.PersistentSLCustomerYearValues SLCustomerYearValues => Children<Sage.Accounting.PersistentSLCustomerYearValues>();
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public DateTime DateTimeCreated { get => Get<DateTime>("DateTimeCreated"); set => Set("DateTimeCreated", value); }
		public string AnalysisCode4 { get => Get<string>("AnalysisCode4"); set => Set("AnalysisCode4", value); }
		public string AnalysisCode5 { get => Get<string>("AnalysisCode5"); set => Set("AnalysisCode5", value); }
		public string AnalysisCode6 { get => Get<string>("AnalysisCode6"); set => Set("AnalysisCode6", value); }
		public string AnalysisCode7 { get => Get<string>("AnalysisCode7"); set => Set("AnalysisCode7", value); }
		public string AnalysisCode8 { get => Get<string>("AnalysisCode8"); set => Set("AnalysisCode8", value); }
		public string AnalysisCode9 { get => Get<string>("AnalysisCode9"); set => Set("AnalysisCode9", value); }
		public string AnalysisCode10 { get => Get<string>("AnalysisCode10"); set => Set("AnalysisCode10", value); }
		public string AnalysisCode11 { get => Get<string>("AnalysisCode11"); set => Set("AnalysisCode11", value); }
		public string AnalysisCode12 { get => Get<string>("AnalysisCode12"); set => Set("AnalysisCode12", value); }
		public string AnalysisCode13 { get => Get<string>("AnalysisCode13"); set => Set("AnalysisCode13", value); }
		public string AnalysisCode14 { get => Get<string>("AnalysisCode14"); set => Set("AnalysisCode14", value); }
		public string AnalysisCode15 { get => Get<string>("AnalysisCode15"); set => Set("AnalysisCode15", value); }
		public string AnalysisCode16 { get => Get<string>("AnalysisCode16"); set => Set("AnalysisCode16", value); }
		public string AnalysisCode17 { get => Get<string>("AnalysisCode17"); set => Set("AnalysisCode17", value); }
		public string AnalysisCode18 { get => Get<string>("AnalysisCode18"); set => Set("AnalysisCode18", value); }
		public string AnalysisCode19 { get => Get<string>("AnalysisCode19"); set => Set("AnalysisCode19", value); }
		public string AnalysisCode20 { get => Get<string>("AnalysisCode20"); set => Set("AnalysisCode20", value); }
		public Sage.Accounting.PersistentSLCustomerDocuments SLCustomerDocuments => Children<Sage.Accounting.PersistentSLCustomerDocuments>();
		public bool AutoGeneratingAccountReference { get => Get<bool>("AutoGeneratingAccountReference"); set => Set("AutoGeneratingAccountReference", value); }
		public string ShortName { get => Get<string>("ShortName"); set => Set("ShortName", value); }
		public Sage.Accounting.Details.CustomerAccount CustomerAccount => Part<Sage.Accounting.Details.CustomerAccount>();
		public Sage.Accounting.Details.TradingAccount TradingAccount => Part<Sage.Accounting.Details.TradingAccount>();
		public short EarlySettlementDiscountDays { get => Get<short>("EarlySettlementDiscountDays"); set => Set("EarlySettlementDiscountDays", value); }
		public short PaymentTermsDays { get => Get<short>("PaymentTermsDays"); set => Set("PaymentTermsDays", value); }
		/// <summary>The payment terms basis (an enumeration value, read back as its number).</summary>
		public object PaymentTermsBasis { get => Get<int>("PaymentTermsBasis"); set => Set("PaymentTermsBasis", value); }
		public bool OnHold { get => Get<bool>("OnHold"); set => Set("OnHold", value); }
		public Sage.Accounting.Details.CreditInfo CreditInfo { get => Owned<Sage.Accounting.Details.CreditInfo>("CreditInfo"); set => SetOwned("CreditInfo", value); }
		public Sage.Accounting.TaxModule.TaxCode DefaultTaxCode { get => GetRef<Sage.Accounting.TaxModule.TaxCode>("DefaultTaxCodeID"); set => SetRef("DefaultTaxCodeID", value); }
		public int? MonthsToKeepTransactions { get => Get<int?>("MonthsToKeepTransactions"); set => Set("MonthsToKeepTransactions", value); }
		public Sage.Accounting.Details.MainAddress MainAddress { get => Owned<Sage.Accounting.Details.MainAddress>("MainAddress"); set => SetOwned("MainAddress", value); }
		public Sage.Accounting.SystemManager.CountryCode CountryCode { get => GetRef<Sage.Accounting.SystemManager.CountryCode>(TableOf(typeof(Sage.Accounting.SystemManager.CountryCode)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.SystemManager.CountryCode)) + "ID", value); }
		public string MainTelephoneAreaCode { get => Get<string>("MainTelephoneAreaCode"); set => Set("MainTelephoneAreaCode", value); }
		public string MainTelephoneCountryCode { get => Get<string>("MainTelephoneCountryCode"); set => Set("MainTelephoneCountryCode", value); }
		public string MainTelephoneSubscriberNumber { get => Get<string>("MainTelephoneSubscriberNumber"); set => Set("MainTelephoneSubscriberNumber", value); }
		public string MainFaxAreaCode { get => Get<string>("MainFaxAreaCode"); set => Set("MainFaxAreaCode", value); }
		public string MainFaxCountryCode { get => Get<string>("MainFaxCountryCode"); set => Set("MainFaxCountryCode", value); }
		public string MainFaxSubscriberNumber { get => Get<string>("MainFaxSubscriberNumber"); set => Set("MainFaxSubscriberNumber", value); }
		public string MainWebSite { get => Get<string>("MainWebSite"); set => Set("MainWebSite", value); }
		public Sage.Accounting.Details.DefaultContact DefaultContact { get => Owned<Sage.Accounting.Details.DefaultContact>("DefaultContact"); set => SetOwned("DefaultContact", value); }
		public string OrderPriority { get => Get<string>("OrderPriority"); set => Set("OrderPriority", value); }
		public Sage.Accounting.Details.CustomerStatementSettings CustomerStatementSettings { get => Owned<Sage.Accounting.Details.CustomerStatementSettings>("CustomerStatementSettings"); set => SetOwned("CustomerStatementSettings", value); }
		public string TaxRegistrationCode { get => Get<string>("TaxRegistrationNumber"); set => Set("TaxRegistrationNumber", value); }
		public void UpdateNoValidation() { }
		public bool IsDirty { get => Get<bool>("IsDirty"); set => Set("IsDirty", value); }
		public bool UseAdditionalDeliveryAddresses { get => Get<bool>("UseAdditionalDeliveryAddresses"); set => Set("UseAdditionalDeliveryAddresses", value); }
		public Sage.Common.Data.DbKey SLCustomerAccount { get; set; }
		public string MainWebsite { get => Get<string>("MainWebsite"); set => Set("MainWebsite", value); }
		public Sage.Accounting.PersistentSLCustomerLocations SLCustomerLocations => Children<Sage.Accounting.PersistentSLCustomerLocations>();
		public void SetPreferredContact(object arg0, object arg1) { }
		public long TradingAccountID { get => Get<long>("TradingAccountID"); set => Set("TradingAccountID", value); }
	}

	public partial class PersistentSLCustomerContact
	{
		/// <summary>The contact's key.</summary>
		public Sage.Common.Data.DbKey SLCustomerContact => PrimaryKey;
		public Sage.Accounting.PersistentSLCustomerContactRoles SLCustomerContactRoles => Children<Sage.Accounting.PersistentSLCustomerContactRoles>();
		public string ContactName { get => Get<string>("ContactName"); set => Set("ContactName", value); }
		public Sage.Accounting.Common.Salutation Salutation { get => GetRef<Sage.Accounting.Common.Salutation>(TableOf(typeof(Sage.Accounting.Common.Salutation)) + "ID") ?? new Sage.Accounting.Common.Salutation(); set => SetRef(TableOf(typeof(Sage.Accounting.Common.Salutation)) + "ID", value); }
		public string FirstName { get => Get<string>("FirstName"); set => Set("FirstName", value); }
		public string MiddleName { get => Get<string>("MiddleName"); set => Set("MiddleName", value); }
		public string LastName { get => Get<string>("LastName"); set => Set("LastName", value); }
		public Sage.Accounting.PersistentSLCustomerLocation SLCustomerLocation { get => GetRef<Sage.Accounting.PersistentSLCustomerLocation>("SLCustomerLocationID"); set => SetRef("SLCustomerLocationID", value); }
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public Sage.Accounting.PersistentSLCustomerContactValues SLCustomerContactValues => Children<Sage.Accounting.PersistentSLCustomerContactValues>();
	}

	public partial class PersistentCustDeliveryAddress
	{
		public bool ThisIsDefaultAddress { get => Get<bool>("ThisIsDefaultAddress"); set => Set("ThisIsDefaultAddress", value); }
		public string Description { get => Get<string>("Description"); set => Set("Description", value); }
		public string PostalName { get => Get<string>("PostalName"); set => Set("PostalName", value); }
		public string Contact { get => Get<string>("Contact"); set => Set("Contact", value); }
		public string AddressLine1 { get => Get<string>("AddressLine1"); set => Set("AddressLine1", value); }
		public string AddressLine2 { get => Get<string>("AddressLine2"); set => Set("AddressLine2", value); }
		public string AddressLine3 { get => Get<string>("AddressLine3"); set => Set("AddressLine3", value); }
		public string AddressLine4 { get => Get<string>("AddressLine4"); set => Set("AddressLine4", value); }
		public string PostCode { get => Get<string>("PostCode"); set => Set("PostCode", value); }
		public string TelephoneNo { get => Get<string>("TelephoneNo"); set => Set("TelephoneNo", value); }
		public string FaxNo { get => Get<string>("FaxNo"); set => Set("FaxNo", value); }
		public string EmailAddress { get => Get<string>("EmailAddress"); set => Set("EmailAddress", value); }
		public string TaxNo { get => Get<string>("TaxNo"); set => Set("TaxNo", value); }
		public Sage.Accounting.TaxModule.TaxCode TaxCode { get => GetRef<Sage.Accounting.TaxModule.TaxCode>(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID", value); }
		public string City { get => Get<string>("City"); set => Set("City", value); }
		public string County { get => Get<string>("County"); set => Set("County", value); }
		public Sage.Accounting.SystemManager.CountryCode AddressCountryCode { get => GetRef<Sage.Accounting.SystemManager.CountryCode>("AddressCountryCodeID"); set => SetRef("AddressCountryCodeID", value); }
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public Sage.Accounting.SystemManager.CountryCode CountryCode { get => GetRef<Sage.Accounting.SystemManager.CountryCode>(TableOf(typeof(Sage.Accounting.SystemManager.CountryCode)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.SystemManager.CountryCode)) + "ID", value); }
		public string Country { get => Get<string>("Country"); set => Set("Country", value); }
		public Sage.Accounting.SalesLedger.Customer Customer { get; set; }
	}

	public partial class PersistentSLCustomerDocuments
	{
	}

	public partial class Security
	{
		/// <summary>The login of the user the program connected as (the current user).</summary>
		public static Sage.Accounting.Details.LoginCoordinator LoginCoordinator { get; set; } = new Sage.Accounting.Details.LoginCoordinator { ActiveUserLogin = new Sage.Accounting.Details.ActiveUserLogin { UserName = Environment.UserName } };
	}

	public partial class PersistentSLCustomerPeriodValue
	{
		public Sage.Accounting.Details.SLAnalysisPeriod SLAnalysisPeriod { get => Owned<Sage.Accounting.Details.SLAnalysisPeriod>("SLAnalysisPeriod"); set => SetOwned("SLAnalysisPeriod", value); }
		public decimal TotalInvoiceValueToDate { get => Get<decimal>("TotalInvoiceValueToDate"); set => Set("TotalInvoiceValueToDate", value); }
		public decimal TotalInvoiceValueToDateInBase { get => Get<decimal>("TotalInvoiceValueToDateInBase"); set => Set("TotalInvoiceValueToDateInBase", value); }
		public decimal TotalCreditNoteValueToDate { get => Get<decimal>("TotalCreditNoteValueToDate"); set => Set("TotalCreditNoteValueToDate", value); }
		public decimal TotalCredNoteValueToDateInBase { get => Get<decimal>("TotalCredNoteValueToDateInBase"); set => Set("TotalCredNoteValueToDateInBase", value); }
		public decimal TotalCashValueToDate { get => Get<decimal>("TotalCashValueToDate"); set => Set("TotalCashValueToDate", value); }
		public decimal TotalCashValueToDateInBase { get => Get<decimal>("TotalCashValueToDateInBase"); set => Set("TotalCashValueToDateInBase", value); }
		public decimal TotalProfitValueToDate { get => Get<decimal>("TotalProfitValueToDate"); set => Set("TotalProfitValueToDate", value); }
		public decimal TotalProfitValueToDateInBase { get => Get<decimal>("TotalProfitValueToDateInBase"); set => Set("TotalProfitValueToDateInBase", value); }
		public decimal ExchangeRateGainOrLoss { get => Get<decimal>("ExchangeRateGainOrLoss"); set => Set("ExchangeRateGainOrLoss", value); }
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
	}

	public partial class PersistentSLCustomerYearValue
	{
		public Sage.Accounting.Details.SYSFinancialYear SYSFinancialYear { get => Owned<Sage.Accounting.Details.SYSFinancialYear>("SYSFinancialYear"); set => SetOwned("SYSFinancialYear", value); }
		public decimal TotalInvoiceValueToDate { get => Get<decimal>("TotalInvoiceValueToDate"); set => Set("TotalInvoiceValueToDate", value); }
		public decimal TotalInvoiceValueToDateInBase { get => Get<decimal>("TotalInvoiceValueToDateInBase"); set => Set("TotalInvoiceValueToDateInBase", value); }
		public decimal TotalCreditNoteValueToDate { get => Get<decimal>("TotalCreditNoteValueToDate"); set => Set("TotalCreditNoteValueToDate", value); }
		public decimal TotalCredNoteValueToDateInBase { get => Get<decimal>("TotalCredNoteValueToDateInBase"); set => Set("TotalCredNoteValueToDateInBase", value); }
		public decimal TotalCashValueToDate { get => Get<decimal>("TotalCashValueToDate"); set => Set("TotalCashValueToDate", value); }
		public decimal TotalCashValueToDateInBase { get => Get<decimal>("TotalCashValueToDateInBase"); set => Set("TotalCashValueToDateInBase", value); }
		public decimal TotalProfitValueToDate { get => Get<decimal>("TotalProfitValueToDate"); set => Set("TotalProfitValueToDate", value); }
		public decimal TotalProfitValueToDateInBase { get => Get<decimal>("TotalProfitValueToDateInBase"); set => Set("TotalProfitValueToDateInBase", value); }
		public decimal ExchangeRateGainOrLoss { get => Get<decimal>("ExchangeRateGainOrLoss"); set => Set("ExchangeRateGainOrLoss", value); }
	}

	public partial class PersistentTaxCode
	{
		public string Name { get => Get<string>("Name"); set => Set("Name", value); }
		public int Code { get => Get<int>("Code"); set => Set("Code", value); }
		public decimal TaxRate { get => Get<decimal>("TaxRate"); set => Set("TaxRate", value); }
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public DateTime DateTimeCreated { get => Get<DateTime>("DateTimeCreated"); set => Set("DateTimeCreated", value); }
		public decimal Rate { get => Get<decimal>("Rate"); set => Set("Rate", value); }
	}

	public partial class PersistentCashAcctInvoiceAddress
	{
		public string PostalName { get => Get<string>("PostalName"); set => Set("PostalName", value); }
		public string AddressLine1 { get => Get<string>("AddressLine1"); set => Set("AddressLine1", value); }
		public string AddressLine2 { get => Get<string>("AddressLine2"); set => Set("AddressLine2", value); }
		public string AddressLine3 { get => Get<string>("AddressLine3"); set => Set("AddressLine3", value); }
		public string AddressLine4 { get => Get<string>("AddressLine4"); set => Set("AddressLine4", value); }
		public string City { get => Get<string>("City"); set => Set("City", value); }
		public string County { get => Get<string>("County"); set => Set("County", value); }
		public string PostCode { get => Get<string>("PostCode"); set => Set("PostCode", value); }
		public string Country { get => Get<string>("Country"); set => Set("Country", value); }
	}

	public partial class PersistentSLCustomerLocation
	{
		public string AddressLine1 { get => Get<string>("AddressLine1"); set => Set("AddressLine1", value); }
		public string AddressLine2 { get => Get<string>("AddressLine2"); set => Set("AddressLine2", value); }
		public string AddressLine3 { get => Get<string>("AddressLine3"); set => Set("AddressLine3", value); }
		public string AddressLine4 { get => Get<string>("AddressLine4"); set => Set("AddressLine4", value); }
		public string City { get => Get<string>("City"); set => Set("City", value); }
		public string County { get => Get<string>("County"); set => Set("County", value); }
		public string PostCode { get => Get<string>("PostCode"); set => Set("PostCode", value); }
		public Sage.Accounting.Details.SYSCountryCode SYSCountryCode { get => Owned<Sage.Accounting.Details.SYSCountryCode>("SYSCountryCode"); set => SetOwned("SYSCountryCode", value); }
		public string Country { get => Get<string>("Country"); set => Set("Country", value); }
		public Sage.Accounting.Details.SYSTraderLocationType SYSTraderLocationType { get => Owned<Sage.Accounting.Details.SYSTraderLocationType>("SYSTraderLocationType"); set => SetOwned("SYSTraderLocationType", value); }
		public Sage.Accounting.Details.AddressCountry AddressCountry { get => Owned<Sage.Accounting.Details.AddressCountry>("AddressCountry"); set => SetOwned("AddressCountry", value); }
	}

	public partial class PersistentSOPDocDelAddress
	{
		public string PostalName { get => Get<string>("PostalName"); set => Set("PostalName", value); }
		public string AddressLine1 { get => Get<string>("AddressLine1"); set => Set("AddressLine1", value); }
		public string AddressLine2 { get => Get<string>("AddressLine2"); set => Set("AddressLine2", value); }
		public string AddressLine3 { get => Get<string>("AddressLine3"); set => Set("AddressLine3", value); }
		public string AddressLine4 { get => Get<string>("AddressLine4"); set => Set("AddressLine4", value); }
		public string City { get => Get<string>("City"); set => Set("City", value); }
		public string County { get => Get<string>("County"); set => Set("County", value); }
		public string PostCode { get => Get<string>("PostCode"); set => Set("PostCode", value); }
		public Sage.Accounting.SystemManager.CountryCode CountryCode { get => GetRef<Sage.Accounting.SystemManager.CountryCode>(TableOf(typeof(Sage.Accounting.SystemManager.CountryCode)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.SystemManager.CountryCode)) + "ID", value); }
		public string Country { get => Get<string>("Country"); set => Set("Country", value); }
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
	}

	public partial class PersistentSLPostedCustomerTran
	{
		public PersistentCustomer SLCustomerAccount => GetRef<PersistentCustomer>("SLCustomerAccountID");
		/// <summary>The transaction's bank account; an empty one for a transaction without (an invoice or credit note).</summary>
		public Sage.Accounting.Details.CBAccount CBAccount => GetRef<Sage.Accounting.Details.CBAccount>("CBAccountID") ?? new Sage.Accounting.Details.CBAccount();
		public decimal GoodsValueInAccountCurrency { get => Get<decimal>("GoodsValueInAccountCurrency"); set => Set("GoodsValueInAccountCurrency", value); }
		public decimal TaxValue { get => Get<decimal>("TaxValue"); set => Set("TaxValue", value); }
		public decimal AllocatedValue { get => Get<decimal>("AllocatedValue"); set => Set("AllocatedValue", value); }
		public string TransactionReference { get => Get<string>("TransactionReference"); set => Set("TransactionReference", value); }
		public string SecondReference { get => Get<string>("SecondReference"); set => Set("SecondReference", value); }
		public DateTime TransactionDate { get => Get<DateTime>("TransactionDate"); set => Set("TransactionDate", value); }
		public int UniqueReferenceNumber { get => Get<int>("UniqueReferenceNumber"); set => Set("UniqueReferenceNumber", value); }
		public Sage.Accounting.Details.SYSTraderTranType SYSTraderTranType => GetRef<Sage.Accounting.Details.SYSTraderTranType>("SYSTraderTranTypeID");
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public DateTime DateTimeCreated { get => Get<DateTime>("DateTimeCreated"); set => Set("DateTimeCreated", value); }
	}

	public partial class PersistentPCProjectEntry
	{
		public string ProjectCode { get => Get<string>("ProjectCode"); set => Set("ProjectCode", value); }
		public Sage.Accounting.ProjectCosting.PCProjectCostItem ProjectItem { get => GetRef<Sage.Accounting.ProjectCosting.PCProjectCostItem>("ProjectItemID"); set => SetRef("ProjectItemID", value); }
	}

	public partial class PersistentFinancialCurrency
	{
		public Sage.Accounting.PersistentSYSCurrencyISOCode SYSCurrencyISOCode { get => GetRef<Sage.Accounting.PersistentSYSCurrencyISOCode>("SYSCurrencyISOCodeID"); set => SetRef("SYSCurrencyISOCodeID", value); }
		public decimal OneUnitBaseEquals { get => Get<decimal>("OneUnitBaseEquals"); set => Set("OneUnitBaseEquals", value); }
		public Sage.Accounting.PersistentSYSExchangeRateAmendType SYSExchangeRateAmendType { get => GetRef<Sage.Accounting.PersistentSYSExchangeRateAmendType>("SYSExchangeRateAmendTypeID"); set => SetRef("SYSExchangeRateAmendTypeID", value); }
		public string Symbol { get => Get<string>("Symbol"); set => Set("Symbol", value); }
		public string Name { get => Get<string>("Name"); set => Set("Name", value); }
		public void Dispose() { }
		public Sage.Accounting.SystemManager.CurrencyISOCode CurrencyISOCode { get => GetRef<Sage.Accounting.SystemManager.CurrencyISOCode>(TableOf(typeof(Sage.Accounting.SystemManager.CurrencyISOCode)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.SystemManager.CurrencyISOCode)) + "ID", value); }
	}

	public partial class PersistentFinancialCurrencies
	{
	}

	public partial class PersistentSYSExchangeRateAmendTypes
	{
	}

	public partial class PersistentSYSCurrencyISOCodes
	{
	}

	public partial class PersistentSOPAllocationLine
	{
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public Sage.Accounting.Details.Allocation Allocation { get => Owned<Sage.Accounting.Details.Allocation>("Allocation"); set => SetOwned("Allocation", value); }
		public decimal AllocatedQuantity { get => Get<decimal>("AllocatedQuantity"); set => Set("AllocatedQuantity", value); }
	}

	public partial class PersistentTraceableAllocationBal
	{
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public Sage.Accounting.Stock.TraceableBinItem TraceableBinItem { get => GetRef<Sage.Accounting.Stock.TraceableBinItem>(TableOf(typeof(Sage.Accounting.Stock.TraceableBinItem)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.Stock.TraceableBinItem)) + "ID", value); }
		public decimal AllocatedQuantity { get => Get<decimal>("AllocatedQuantity"); set => Set("AllocatedQuantity", value); }
		public decimal DespatchedQuantity { get => Get<decimal>("DespatchedQuantity"); set => Set("DespatchedQuantity", value); }
	}

	public partial class PersistentSTKTraceItemBatchAttribute
	{
		public byte[] OpLock { get; set; }
		public Sage.Accounting.Stock.STKTraceItemBatchAttribute STKTraceItemBatchAttribute { get; set; }
		public string Title { get; set; }
		public string Value { get; set; }
	}

	public partial class PersistentSOPDespatchReceiptLine
	{
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public Sage.Accounting.PersistentTraceSOPDespRcptLines TraceSOPDespRcptLines => V12Children.Of<Sage.Accounting.PersistentTraceSOPDespRcptLines>(this, "SOPDespatchReceiptLineID");
	}

	public partial class PersistentTraceSOPDespRcptLine
	{
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public Sage.Accounting.Stock.TraceableBinItem TraceableBinItem { get => GetRef<Sage.Accounting.Stock.TraceableBinItem>(TableOf(typeof(Sage.Accounting.Stock.TraceableBinItem)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.Stock.TraceableBinItem)) + "ID", value); }
		public decimal Quantity { get => Get<decimal>("Quantity"); set => Set("Quantity", value); }
	}

	public partial class PersistentPOPReceiptReturnLine
	{
		public Sage.Accounting.POP.POPReceiptReturn POPReceiptReturn { get => GetRef<Sage.Accounting.POP.POPReceiptReturn>("POPReceiptReturnID"); set => SetRef("POPReceiptReturnID", value); }
		public DbKey POPReceiptReturnDbKey { get => Get<DbKey>("POPReceiptReturnID"); set => Set("POPReceiptReturnID", value); }
		public decimal ReceiptReturnQuantity { get => Get<decimal>("ReceiptReturnQuantity"); set => Set("ReceiptReturnQuantity", value); }
		public decimal InvoiceCreditQuantity { get => Get<decimal>("InvoiceCreditQuantity"); set => Set("InvoiceCreditQuantity", value); }
		public DbKey POPReceiptReturnLine => PrimaryKey;
	}

	public partial class PersistentSYSTraderTranType
	{
		public string SalesShortName { get => Get<string>("SalesShortName"); set => Set("SalesShortName", value); }
		public string PurchaseShortName { get => Get<string>("PurchaseShortName"); set => Set("PurchaseShortName", value); }
		public Sage.Accounting.Details.SYSTraderTranType SYSTraderTranType { get => Owned<Sage.Accounting.Details.SYSTraderTranType>("SYSTraderTranType"); set => SetOwned("SYSTraderTranType", value); }
	}

	public partial class PersistentSYSTraderTranTypes
	{
		public void Dispose() { }
	}

	public partial class PersistentCountryCodes
	{
	}

	public partial class PersistentSYSDocumentLayoutVersion
	{
		public string Name { get => Get<string>("Name"); set => Set("Name", value); }
	}

	public partial class PersistentSYSDocumentTypes
	{
	}

	public partial class PersistentSLCustomerContactRole
	{
		public Sage.Accounting.SystemManager.SYSTraderContactRole SYSTraderContactRole { get => GetRef<Sage.Accounting.SystemManager.SYSTraderContactRole>(TableOf(typeof(Sage.Accounting.SystemManager.SYSTraderContactRole)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.SystemManager.SYSTraderContactRole)) + "ID", value); }
		public bool IsPreferredContactForRole { get => Get<bool>("IsPreferredContactForRole"); set => Set("IsPreferredContactForRole", value); }
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public DbKey SYSTraderContactRoleDbKey { get => Get<DbKey>(TableOf(typeof(Sage.Accounting.SystemManager.SYSTraderContactRole)) + "ID"); set => Set(TableOf(typeof(Sage.Accounting.SystemManager.SYSTraderContactRole)) + "ID", value); }
	}

	public partial class PersistentSLCustomerContactValue
	{
		public string ContactValueSubscriberNumber { get => Get<string>("ContactValueSubscriberNumber"); set => Set("ContactValueSubscriberNumber", value); }
		public string ContactValueAreaCode { get => Get<string>("ContactValueAreaCode"); set => Set("ContactValueAreaCode", value); }
		public string ContactValueCountryCode { get => Get<string>("ContactValueCountryCode"); set => Set("ContactValueCountryCode", value); }
		public string ContactValue { get => Get<string>("ContactValue"); set => Set("ContactValue", value); }
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
	}

	public partial class PersistentTaxCodes
	{
	}

	public partial class PersistentSLCustomerContactValues
	{
	}

	public partial class PersistentSYSDocumentType
	{
		public Sage.Common.Data.DbKey SYSDocumentType { get; set; }
	}

	public partial class PersistentSLCustomerDocument
	{
		public Sage.Accounting.PersistentSYSDocumentLayoutVersion SYSDocumentLayoutVersion { get => GetRef<Sage.Accounting.PersistentSYSDocumentLayoutVersion>("SYSDocumentLayoutVersionID"); set => SetRef("SYSDocumentLayoutVersionID", value); }
	}

}

namespace Sage.Accounting
{
	public partial class Company
	{
		/// <summary>The company database's connection string, as ConnectionString() gives it.</summary>
		public string ConnectString => ConnectionString();
	}

	public partial class Application
	{
		
		public static Sage.Accounting.Details.ReportingService ReportingService { get; set; } = new Sage.Accounting.Details.ReportingService();
	}

	public partial class AllowableWarnings
	{
		public void DeleteAll(object arg0) { }
	}

}

namespace Sage.Accounting
{
	public partial class PersistentCustomer
	{
		public Sage.Accounting.Details.CustomerDocumentTerms CustomerDocumentTerms { get => Owned<Sage.Accounting.Details.CustomerDocumentTerms>("CustomerDocumentTerms"); set => SetOwned("CustomerDocumentTerms", value); }
	}

	public partial class PersistentPOPOrderReturnLine
	{
		public Sage.Accounting.POP.POPOrderReturn POPOrderReturn { get => GetRef<Sage.Accounting.POP.POPOrderReturn>(TableOf(typeof(Sage.Accounting.POP.POPOrderReturn)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.POP.POPOrderReturn)) + "ID", value); }
		public Sage.Accounting.POP.POPReceiptReturnLines POPReceiptReturnLines => Children<Sage.Accounting.POP.POPReceiptReturnLines>();
		public decimal ReceiptReturnQuantity { get => Get<decimal>("ReceiptReturnQuantity"); set => Set("ReceiptReturnQuantity", value); }
		public decimal InvoiceCreditQuantity { get => Get<decimal>("InvoiceCreditQuantity"); set => Set("InvoiceCreditQuantity", value); }
		public decimal LineQuantity { get => Get<decimal>("LineQuantity"); set => Set("LineQuantity", value); }
	}

	public partial class PersistentTaxCodes
	{
	}

}

namespace Sage.Accounting
{
	public partial class PersistentSYSCurrencyISOCode
	{
		public string Code { get => Get<string>("Code"); set => Set("Code", value); }
	}

}

namespace Sage.Accounting
{
	public partial class PersistentCashAcctInvoiceAddress
	{
		/// <summary>The address's key.</summary>
		public DbKey CashAcctInvoiceAddress => PrimaryKey;
	}

}

namespace Sage.Accounting
{
	public partial class PersistentCashAcctInvoiceAddress
	{
	}

}

namespace Sage.Accounting
{
	public partial class PersistentFinancialCurrency
	{
		public bool ThisIsBaseCurrency { get => Get<bool>("ThisIsBaseCurrency"); set => Set("ThisIsBaseCurrency", value); }
		public bool ThisIsEuroCurrency { get => Get<bool>("ThisIsEuroCurrency"); set => Set("ThisIsEuroCurrency", value); }
	}

}

namespace Sage.Accounting
{
	public partial class PersistentFinancialCurrency
	{
	}

}

namespace Sage.Accounting
{
	public partial class PersistentFinancialCurrency
	{
	}

}
