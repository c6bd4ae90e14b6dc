// Stand-in for the Sage 200 SDK (Sage.Accounting): the members of Sage.Accounting.Details the Sage 200 parts call.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.Details
{
	public partial class LinesReadyToPrint
	{
	}

	public partial class PrintAdditionalChargeInvoiceCreditEnum
	{
		public string Yes { get => Get<string>("Yes"); set => Set("Yes", value); }
		public string Print { get => Get<string>("Print"); set => Set("Print", value); }
	}

	public partial class DefaultSYSTaxRate
	{
		public short Code { get => Get<short>("Code"); set => Set("Code", value); }
		public decimal TaxRate { get => Get<decimal>("TaxRate"); set => Set("TaxRate", value); }
	}

	public partial class SYSCurrency
	{
	}

	public partial class SYSCountryCode
	{
		public string Code { get => Get<string>("Code"); set => Set("Code", value); }
	}

	public partial class CustomerDiscountGroup
	{
		public string Name { get => Get<string>("Name"); set => Set("Name", value); }
	}

	public partial class OrderValueDiscount
	{
		public string Name { get => Get<string>("Name"); set => Set("Name", value); }
	}

	public partial class SLCustomerContacts
	{
	}

	public partial class LoginCoordinator
	{
		public Sage.Accounting.Details.ActiveUserLogin ActiveUserLogin { get => Owned<Sage.Accounting.Details.ActiveUserLogin>("ActiveUserLogin"); set => SetOwned("ActiveUserLogin", value); }
	}

	public partial class SLAnalysisPeriod
	{
		public string PeriodReference { get => Get<string>("PeriodReference"); set => Set("PeriodReference", value); }
		public DateTime StartDate { get => Get<DateTime>("StartDate"); set => Set("StartDate", value); }
		public DateTime EndDate { get => Get<DateTime>("EndDate"); set => Set("EndDate", value); }
	}

	public partial class SYSFinancialYear
	{
		public int YearRelativeToCurrentYear { get => Get<int>("YearRelativeToCurrentYear"); set => Set("YearRelativeToCurrentYear", value); }
		public DateTime FinancialYearStartDate { get => Get<DateTime>("FinancialYearStartDate"); set => Set("FinancialYearStartDate", value); }
	}

	public partial class CustomerDocumentTerms
	{
		public bool UseConsolidatedBilling { get => Get<bool>("UseConsolidatedBilling"); set => Set("UseConsolidatedBilling", value); }
	}

	public partial class CustomerAccount
	{
		public decimal CreditLimit { get => Get<decimal>("CreditLimit"); set => Set("CreditLimit", value); }
		public DbKey CustomerDiscountGroupDbKey { get => Get<DbKey>("CustomerDiscountGroupID"); set => Set("CustomerDiscountGroupID", value); }
		public DbKey OrderValueDiscountDbKey { get => Get<DbKey>("OrderValueDiscountID"); set => Set("OrderValueDiscountID", value); }
		public Sage.Accounting.SystemManager.FinancialCurrency Currency { get => GetRef<Sage.Accounting.SystemManager.FinancialCurrency>("SYSCurrencyID"); set => SetRef("SYSCurrencyID", value); }
	}

	public partial class TradingAccount
	{
		public Sage.Accounting.TradeLedger.TradingAccountTypeEnum TradingAccountType { get => Get<Sage.Accounting.TradeLedger.TradingAccountTypeEnum>("SYSAccountTypeDbKey"); set => Set("SYSAccountTypeDbKey", value); }
		public Sage.Accounting.SystemManager.FinancialCurrency Currency { get => GetRef<Sage.Accounting.SystemManager.FinancialCurrency>("SYSCurrencyID"); set => SetRef("SYSCurrencyID", value); }
	}

	public partial class CreditInfo
	{
		public string CreditReference { get => Get<string>("CreditReference"); set => Set("CreditReference", value); }
		public string TradingTerms { get => Get<string>("TradingTerms"); set => Set("TradingTerms", value); }
		public bool? TermsAgreed { get => Get<bool?>("TermsAgreed"); set => Set("TermsAgreed", value); }
	}

	public partial class MainAddress
	{
		public string AddressLine1 { get => Get<string>("AddressLine1"); set => Set("AddressLine1", value); }
		public string AddressLine2 { get => Get<string>("AddressLine2"); set => Set("AddressLine2", value); }
		public string AddressLine3 { get => Get<string>("AddressLine3"); set => Set("AddressLine3", value); }
		public string PostCode { get => Get<string>("PostCode"); set => Set("PostCode", value); }
		public Sage.Accounting.SystemManager.CountryCode CountryCode { get => GetRef<Sage.Accounting.SystemManager.CountryCode>(TableOf(typeof(Sage.Accounting.SystemManager.CountryCode)) + "ID") ?? new Sage.Accounting.SystemManager.CountryCode(); set => SetRef(TableOf(typeof(Sage.Accounting.SystemManager.CountryCode)) + "ID", value); }
		public string City { get => Get<string>("City"); set => Set("City", value); }
		public string County { get => Get<string>("County"); set => Set("County", value); }
		public string Country { get => Get<string>("Country"); set => Set("Country", value); }
		public Sage.Accounting.SystemManager.CountryCode AddressCountryCode { get => GetRef<Sage.Accounting.SystemManager.CountryCode>("AddressCountryCodeID"); set => SetRef("AddressCountryCodeID", value); }
		public string AddressLine4 { get => Get<string>("AddressLine4"); set => Set("AddressLine4", value); }
	}

	public partial class DefaultContact
	{
		public string ContactName { get => Get<string>("ContactName"); set => Set("ContactName", value); }
		public Sage.Accounting.Details.ContactAddress ContactAddress { get => Owned<Sage.Accounting.Details.ContactAddress>("ContactAddress"); set => SetOwned("ContactAddress", value); }
		public string FirstName { get => Get<string>("FirstName"); set => Set("FirstName", value); }
		public string MiddleName { get => Get<string>("MiddleName"); set => Set("MiddleName", value); }
		public string LastName { get => Get<string>("LastName"); set => Set("LastName", value); }
		public Sage.Accounting.Details.DefaultTelephone DefaultTelephone { get => Owned<Sage.Accounting.Details.DefaultTelephone>("DefaultTelephone"); set => SetOwned("DefaultTelephone", value); }
		public Sage.Accounting.Details.DefaultFax DefaultFax { get => Owned<Sage.Accounting.Details.DefaultFax>("DefaultFax"); set => SetOwned("DefaultFax", value); }
		public Sage.Accounting.Details.DefaultMobile DefaultMobile { get => Owned<Sage.Accounting.Details.DefaultMobile>("DefaultMobile"); set => SetOwned("DefaultMobile", value); }
		public Sage.Accounting.Details.DefaultEmail DefaultEmail { get => Owned<Sage.Accounting.Details.DefaultEmail>("DefaultEmail"); set => SetOwned("DefaultEmail", value); }
		public Sage.Accounting.Details.DefaultWebsite DefaultWebsite { get => Owned<Sage.Accounting.Details.DefaultWebsite>("DefaultWebsite"); set => SetOwned("DefaultWebsite", value); }
		public Sage.Accounting.Common.Salutation Salutation { get => GetRef<Sage.Accounting.Common.Salutation>(TableOf(typeof(Sage.Accounting.Common.Salutation)) + "ID") ?? new Sage.Accounting.Common.Salutation(); set => SetRef(TableOf(typeof(Sage.Accounting.Common.Salutation)) + "ID", value); }
	}

	public partial class CustomerStatementSettings
	{
		public Sage.Accounting.Common.StatementLayoutTypeEnum StatementLayoutType { get => Get<Sage.Accounting.Common.StatementLayoutTypeEnum>("StatementLayoutType"); set => Set("StatementLayoutType", value); }
	}

	public partial class CBAccount
	{
		public string AccountCode { get => Get<string>("AccountCode"); set => Set("AccountCode", value); }
	}

	public partial class SYSTraderTranType
	{
		public string Name { get => Get<string>("Name"); set => Set("Name", value); }
	}

	public partial class DocumentType
	{
		public string SOPOrderReturnTypeName { get => Get<string>("SOPOrderReturnTypeName"); set => Set("SOPOrderReturnTypeName", value); }
	}

	public partial class LineType
	{
		public string Name { get => Get<string>("Name"); set => Set("Name", value); }
	}

	public partial class ShowOnPickingListType
	{
		public string Name { get => Get<string>("Name"); set => Set("Name", value); }
	}

	public partial class Allocation
	{
		public Sage.Accounting.PersistentTraceableAllocationBals TraceableAllocationBals => V12Children.Of<Sage.Accounting.PersistentTraceableAllocationBals>(this, "AllocationBalanceID");
	}

	public partial class SOPStandardItemLink
	{
		public Sage.Accounting.Stock.WarehouseItem WarehouseItem { get => GetRef<Sage.Accounting.Stock.WarehouseItem>(TableOf(typeof(Sage.Accounting.Stock.WarehouseItem)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.Stock.WarehouseItem)) + "ID", value); }
	}

	public partial class DespatchItems
	{
	}

	public partial class Holding
	{
		public decimal QuantityInStock { get => Get<decimal>("QuantityInStock"); set => Set("QuantityInStock", value); }
		public decimal QuantityOnPOPOrder { get => Get<decimal>("QuantityOnPOPOrder"); set => Set("QuantityOnPOPOrder", value); }
		public decimal QuantityAllocated { get => Get<decimal>("QuantityAllocated"); set => Set("QuantityAllocated", value); }
		public decimal FreeStockAvailable { get => Get<decimal>("FreeStockAvailable"); set => Set("FreeStockAvailable", value); }
	}

	public partial class PrimaryBank
	{
		public string BankSortCode { get => Get<string>("BankSortCode"); set => Set("BankSortCode", value); }
		public string BankAccountReference { get => Get<string>("BankAccountReference"); set => Set("BankAccountReference", value); }
		public string BankAccountName { get => Get<string>("BankAccountName"); set => Set("BankAccountName", value); }
		public string PaymentReference { get => Get<string>("PaymentReference"); set => Set("PaymentReference", value); }
		public string BICNumber { get => Get<string>("BICNumber"); set => Set("BICNumber", value); }
		public string AdditionalReference { get => Get<string>("AdditionalReference"); set => Set("AdditionalReference", value); }
		public string BACSReference { get => Get<string>("BACSReference"); set => Set("BACSReference", value); }
		public string IBANNumber { get => Get<string>("IBANNumber"); set => Set("IBANNumber", value); }
		public string RollNumber { get => Get<string>("RollNumber"); set => Set("RollNumber", value); }
		public string NonUKSortCode { get => Get<string>("NonUKSortCode"); set => Set("NonUKSortCode", value); }
	}

	public partial class SupplierPaymentGroup
	{
		public Sage.Accounting.TradeLedger.PaymentGroup PaymentGroup { get => GetRef<Sage.Accounting.TradeLedger.PaymentGroup>(TableOf(typeof(Sage.Accounting.TradeLedger.PaymentGroup)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.TradeLedger.PaymentGroup)) + "ID", value); }
	}

	public partial class SupplierAccount
	{
		public decimal CreditLimit { get => Get<decimal>("CreditLimit"); set => Set("CreditLimit", value); }
		public Sage.Accounting.SystemManager.FinancialCurrency Currency { get => GetRef<Sage.Accounting.SystemManager.FinancialCurrency>("SYSCurrencyID"); set => SetRef("SYSCurrencyID", value); }
	}

	public partial class ProjectAdjustmentItems
	{
	}

	public partial class ReceiptItems
	{
	}

	public partial class StandardItemLine
	{
		public int PrintSequenceNumber { get => Get<int>("PrintSequenceNumber"); set => Set("PrintSequenceNumber", value); }
		public Sage.Accounting.Stock.WarehouseItem WarehouseItem { get => GetRef<Sage.Accounting.Stock.WarehouseItem>(TableOf(typeof(Sage.Accounting.Stock.WarehouseItem)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.Stock.WarehouseItem)) + "ID", value); }
		public decimal LineQuantity { get => Get<decimal>("LineQuantity"); set => Set("LineQuantity", value); }
		public Sage.Accounting.Stock.TraceableTypeEnum TraceableType { get => Get<Sage.Accounting.Stock.TraceableTypeEnum>("TraceableType"); set => Set("TraceableType", value); }
		public bool AllocateIndividualItems { get => Get<bool>("AllocateIndividualItems"); set => Set("AllocateIndividualItems", value); }
		public Sage.Accounting.Details.TraceableAllocationAdjustment TraceableAllocationAdjustment { get => Owned<Sage.Accounting.Details.TraceableAllocationAdjustment>("TraceableAllocationAdjustment"); set => SetOwned("TraceableAllocationAdjustment", value); }
		public decimal ToAllocateQuantity { get => Get<decimal>("ToAllocateQuantity"); set => Set("ToAllocateQuantity", value); }
		public string ItemCode { get => Get<string>("ItemCode"); set => Set("ItemCode", value); }
		public Sage.Accounting.Details.Item Item { get => Owned<Sage.Accounting.Details.Item>("Item"); set => SetOwned("Item", value); }
		public Sage.Accounting.SOP.SOPOrderReturn SOPOrderReturn { get => GetRef<Sage.Accounting.SOP.SOPOrderReturn>(TableOf(typeof(Sage.Accounting.SOP.SOPOrderReturn)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.SOP.SOPOrderReturn)) + "ID", value); }
	}

	public partial class ReceiptReturnLineItems
	{
	}

	public partial class TradingAllocationAdjustmentHelper
	{
		public void ReduceCreditAllocations() { }
	}

	public partial class DespatchReceiptItems
	{
	}

	public partial class ReceiptReturnItems
	{
	}

	public partial class GRN
	{
		public Sage.Common.Data.DbKey POPReceiptReturn { get; set; }
	}

	public partial class StockUnitOfMeasure
	{
		public Sage.Accounting.Details.Unit Unit { get => GetRef<Sage.Accounting.Details.Unit>("UnitID"); set => SetRef("UnitID", value); }
	}

	public partial class DocumentToBaseCurrencyRate
	{
		public void Copy(object arg0) { }
	}

	public partial class ContactRoles
	{
	}

	public partial class Setting
	{
		public bool AutoGenOrderReturnNos { get => Get<bool>("AutoGenOrderReturnNos"); set => Set("AutoGenOrderReturnNos", value); }
		public bool MatchInvCredToOrdRetOnly { get => Get<bool>("MatchInvCredToOrdRetOnly"); set => Set("MatchInvCredToOrdRetOnly", value); }
		public string AmendAnalysisCodes { get => Get<string>("AmendAnalysisCodes"); set => Set("AmendAnalysisCodes", value); }
		public bool PrintOrderAcknowledges { get => Get<bool>("PrintOrderAcknowledges"); set => Set("PrintOrderAcknowledges", value); }
		public string RecordCancelledOrdLines { get => Get<string>("RecordCancelledOrdLines"); set => Set("RecordCancelledOrdLines", value); }
	}

	public partial class POPDocDelAddress
	{
		public string TaxNo { get => Get<string>("TaxNo"); set => Set("TaxNo", value); }
		public Sage.Accounting.TaxModule.TaxCode TaxCode { get => GetRef<Sage.Accounting.TaxModule.TaxCode>(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID", value); }
		public string PostalName { get => Get<string>("PostalName"); set => Set("PostalName", value); }
		public string AddressLine1 { get => Get<string>("AddressLine1"); set => Set("AddressLine1", value); }
		public string AddressLine2 { get => Get<string>("AddressLine2"); set => Set("AddressLine2", value); }
		public string AddressLine3 { get => Get<string>("AddressLine3"); set => Set("AddressLine3", value); }
		public string AddressLine4 { get => Get<string>("AddressLine4"); set => Set("AddressLine4", value); }
		public string PostCode { get => Get<string>("PostCode"); set => Set("PostCode", value); }
		public string Contact { get => Get<string>("Contact"); set => Set("Contact", value); }
		public string TelephoneNo { get => Get<string>("TelephoneNo"); set => Set("TelephoneNo", value); }
		public string FaxNo { get => Get<string>("FaxNo"); set => Set("FaxNo", value); }
		public string EmailAddress { get => Get<string>("EmailAddress"); set => Set("EmailAddress", value); }
		public Sage.Accounting.SystemManager.CountryCode CountryCode { get => GetRef<Sage.Accounting.SystemManager.CountryCode>(TableOf(typeof(Sage.Accounting.SystemManager.CountryCode)) + "ID") ?? new Sage.Accounting.SystemManager.CountryCode(); set => SetRef(TableOf(typeof(Sage.Accounting.SystemManager.CountryCode)) + "ID", value); }
		public string City { get => Get<string>("City"); set => Set("City", value); }
		public string County { get => Get<string>("County"); set => Set("County", value); }
		public string Country { get => Get<string>("Country"); set => Set("Country", value); }
	}

	public partial class Lines
	{
	}

	public partial class InvCredItems
	{
	}

	public partial class SYSTraderLocationType
	{
		public string Name { get => Get<string>("Name"); set => Set("Name", value); }
	}

	public partial class AddressCountry
	{
		public string Name { get => Get<string>("Name"); set => Set("Name", value); }
		public string Code { get => Get<string>("Code"); set => Set("Code", value); }
	}

	public partial class StockLedger
	{
		public Sage.Accounting.SOP.SOPSetting Setting { get => GetRef<Sage.Accounting.SOP.SOPSetting>("SettingID") ?? PersistentObject.Single<Sage.Accounting.SOP.SOPSetting>(); set => SetRef("SettingID", value); }
	}

	public partial class TraceableItemObject
	{
		public int UniqueDuplicateNo { get => Get<int>("UniqueDuplicateNo"); set => Set("UniqueDuplicateNo", value); }
	}

	public partial class CashOrderAccount
	{
		public string Reference { get => Get<string>("Reference"); set => Set("Reference", value); }
	}

	public partial class SOPDocDelAddress
	{
		public string TaxNo { get => Get<string>("TaxNo"); set => Set("TaxNo", value); }
		public Sage.Accounting.TaxModule.TaxCode TaxCode { get => GetRef<Sage.Accounting.TaxModule.TaxCode>(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID", value); }
		public Sage.Accounting.SystemManager.CountryCode CountryCode { get => GetRef<Sage.Accounting.SystemManager.CountryCode>(TableOf(typeof(Sage.Accounting.SystemManager.CountryCode)) + "ID") ?? new Sage.Accounting.SystemManager.CountryCode(); set => SetRef(TableOf(typeof(Sage.Accounting.SystemManager.CountryCode)) + "ID", value); }
		public string PostalName { get => Get<string>("PostalName"); set => Set("PostalName", value); }
		public string AddressLine1 { get => Get<string>("AddressLine1"); set => Set("AddressLine1", value); }
		public string AddressLine2 { get => Get<string>("AddressLine2"); set => Set("AddressLine2", value); }
		public string AddressLine3 { get => Get<string>("AddressLine3"); set => Set("AddressLine3", value); }
		public string AddressLine4 { get => Get<string>("AddressLine4"); set => Set("AddressLine4", value); }
		public string PostCode { get => Get<string>("PostCode"); set => Set("PostCode", value); }
		public string Contact { get => Get<string>("Contact"); set => Set("Contact", value); }
		public string TelephoneNo { get => Get<string>("TelephoneNo"); set => Set("TelephoneNo", value); }
		public string FaxNo { get => Get<string>("FaxNo"); set => Set("FaxNo", value); }
		public string EmailAddress { get => Get<string>("EmailAddress"); set => Set("EmailAddress", value); }
		public string City { get => Get<string>("City"); set => Set("City", value); }
		public string County { get => Get<string>("County"); set => Set("County", value); }
		public string Country { get => Get<string>("Country"); set => Set("Country", value); }
	}

	public partial class CashAcctInvoiceAddress
	{
		public string PostalName { get => Get<string>("PostalName"); set => Set("PostalName", value); }
		public string AddressLine1 { get => Get<string>("AddressLine1"); set => Set("AddressLine1", value); }
		public string AddressLine2 { get => Get<string>("AddressLine2"); set => Set("AddressLine2", value); }
		public string AddressLine3 { get => Get<string>("AddressLine3"); set => Set("AddressLine3", value); }
		public string AddressLine4 { get => Get<string>("AddressLine4"); set => Set("AddressLine4", value); }
		public string PostCode { get => Get<string>("PostCode"); set => Set("PostCode", value); }
		public string City { get => Get<string>("City"); set => Set("City", value); }
		public string County { get => Get<string>("County"); set => Set("County", value); }
		public string Country { get => Get<string>("Country"); set => Set("Country", value); }
	}

	public partial class TraceableAllocationAdjustment
	{
		public Sage.Accounting.Stock.TraceableAdjustmentItems AdjustmentItems => Children<Sage.Accounting.Stock.TraceableAdjustmentItems>();
	}

	public partial class Values
	{
	}

	public partial class CandidateSearchCategories
	{
	}

	public partial class PickingListItems
	{
	}

	public partial class ReportingService
	{
		
	}

	public partial class FilteredOrderList
	{
	}

	public partial class PreparedItems
	{
	}

	public partial class InvoiceCreditItems
	{
	}

	public partial class DirectDeliveryAddress
	{
		public Sage.Accounting.POP.POPDeliveryAddressTypeEnum DeliveryAddressType { get => Get<Sage.Accounting.POP.POPDeliveryAddressTypeEnum>("DeliveryAddressType"); set => Set("DeliveryAddressType", value); }
		public string PostalName { get => Get<string>("PostalName"); set => Set("PostalName", value); }
		public string AddressLine1 { get => Get<string>("AddressLine1"); set => Set("AddressLine1", value); }
		public string AddressLine2 { get => Get<string>("AddressLine2"); set => Set("AddressLine2", value); }
		public string AddressLine3 { get => Get<string>("AddressLine3"); set => Set("AddressLine3", value); }
		public string AddressLine4 { get => Get<string>("AddressLine4"); set => Set("AddressLine4", value); }
		public string PostCode { get => Get<string>("PostCode"); set => Set("PostCode", value); }
		public string Contact { get => Get<string>("Contact"); set => Set("Contact", value); }
		public string TelephoneNo { get => Get<string>("TelephoneNo"); set => Set("TelephoneNo", value); }
		public string FaxNo { get => Get<string>("FaxNo"); set => Set("FaxNo", value); }
		public string EmailAddress { get => Get<string>("EmailAddress"); set => Set("EmailAddress", value); }
		public Sage.Accounting.SystemManager.CountryCode CountryCode { get => GetRef<Sage.Accounting.SystemManager.CountryCode>(TableOf(typeof(Sage.Accounting.SystemManager.CountryCode)) + "ID") ?? new Sage.Accounting.SystemManager.CountryCode(); set => SetRef(TableOf(typeof(Sage.Accounting.SystemManager.CountryCode)) + "ID", value); }
		public string City { get => Get<string>("City"); set => Set("City", value); }
		public string County { get => Get<string>("County"); set => Set("County", value); }
		public string Country { get => Get<string>("Country"); set => Set("Country", value); }
		public string TaxNo { get => Get<string>("TaxNo"); set => Set("TaxNo", value); }
	}

	public partial class SOPUserPermission
	{
		public bool OverrideFulfilmentMethod { get => Get<bool>("OverrideFulfilmentMethod"); set => Set("OverrideFulfilmentMethod", value); }
	}

}

namespace Sage.Accounting.Details
{
	public partial class TraceableItemObject
	{
		public string IdentificationNo { get => Get<string>("IdentificationNo"); set => Set("IdentificationNo", value); }
		public Sage.Accounting.Stock.TraceableTypeEnum TraceableType { get => Get<Sage.Accounting.Stock.TraceableTypeEnum>("TraceableType"); set => Set("TraceableType", value); }
		public Sage.Accounting.Stock.STKTraceItemBatchAttributes STKTraceItemBatchAttributes => Children<Sage.Accounting.Stock.STKTraceItemBatchAttributes>();
	}

	public partial class Currency
	{
		public Sage.Accounting.SystemManager.CurrencyISOCode CurrencyISOCode { get => GetRef<Sage.Accounting.SystemManager.CurrencyISOCode>(TableOf(typeof(Sage.Accounting.SystemManager.CurrencyISOCode)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.SystemManager.CurrencyISOCode)) + "ID", value); }
		public string ThisIsBaseCurrency { get => Get<string>("ThisIsBaseCurrency"); set => Set("ThisIsBaseCurrency", value); }
		public bool ThisIsEuroCurrency { get => Get<bool>("ThisIsEuroCurrency"); set => Set("ThisIsEuroCurrency", value); }
	}

	public partial class TraceableAllocationAdjustment
	{
		public decimal ActivityQuantity { get => Get<decimal>("ActivityQuantity"); set => Set("ActivityQuantity", value); }
		public decimal AllocatedQuantity { get => Get<decimal>("AllocatedQuantity"); set => Set("AllocatedQuantity", value); }
	}

	public partial class Item
	{
		public Sage.Accounting.Stock.ProductGroup ProductGroup { get => GetRef<Sage.Accounting.Stock.ProductGroup>(TableOf(typeof(Sage.Accounting.Stock.ProductGroup)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.Stock.ProductGroup)) + "ID", value); }
		public bool SaleFromSingleBatch { get => Get<bool>("SaleFromSingleBatch"); set => Set("SaleFromSingleBatch", value); }
	}

}

namespace Sage.Accounting.Details
{
	public partial class Currency
	{
	}

	public partial class TraceableItemObject
	{
	}

	public partial class TraceableAllocationAdjustment
	{
	}

	public partial class Item
	{
	}

}

namespace Sage.Accounting.Details
{
	public partial class ActiveUserLogin
	{
		public string UserName { get => Get<string>("UserName"); set => Set("UserName", value); }
	}

	public partial class ContactAddress
	{
		public string AddressLine1 { get => Get<string>("AddressLine1"); set => Set("AddressLine1", value); }
		public string AddressLine2 { get => Get<string>("AddressLine2"); set => Set("AddressLine2", value); }
		public string AddressLine3 { get => Get<string>("AddressLine3"); set => Set("AddressLine3", value); }
		public string PostCode { get => Get<string>("PostCode"); set => Set("PostCode", value); }
		public Sage.Accounting.SystemManager.CountryCode CountryCode { get => GetRef<Sage.Accounting.SystemManager.CountryCode>(TableOf(typeof(Sage.Accounting.SystemManager.CountryCode)) + "ID") ?? new Sage.Accounting.SystemManager.CountryCode(); set => SetRef(TableOf(typeof(Sage.Accounting.SystemManager.CountryCode)) + "ID", value); }
		public string City { get => Get<string>("City"); set => Set("City", value); }
		public string County { get => Get<string>("County"); set => Set("County", value); }
		public string Country { get => Get<string>("Country"); set => Set("Country", value); }
		public Sage.Accounting.SystemManager.CountryCode AddressCountryCode { get => GetRef<Sage.Accounting.SystemManager.CountryCode>("AddressCountryCodeID"); set => SetRef("AddressCountryCodeID", value); }
		public string AddressLine4 { get => Get<string>("AddressLine4"); set => Set("AddressLine4", value); }
	}

	public partial class DefaultTelephone
	{
		public string Value { get => Get<string>("Value"); set => Set("Value", value); }
		public string ValueAreaCode { get => Get<string>("ValueAreaCode"); set => Set("ValueAreaCode", value); }
		public string ValueCountryCode { get => Get<string>("ValueCountryCode"); set => Set("ValueCountryCode", value); }
		public string ValueSubscriberNumber { get => Get<string>("ValueSubscriberNumber"); set => Set("ValueSubscriberNumber", value); }
	}

	public partial class DefaultFax
	{
		public string Value { get => Get<string>("Value"); set => Set("Value", value); }
		public string ValueAreaCode { get => Get<string>("ValueAreaCode"); set => Set("ValueAreaCode", value); }
		public string ValueCountryCode { get => Get<string>("ValueCountryCode"); set => Set("ValueCountryCode", value); }
		public string ValueSubscriberNumber { get => Get<string>("ValueSubscriberNumber"); set => Set("ValueSubscriberNumber", value); }
	}

	public partial class DefaultMobile
	{
		public string Value { get => Get<string>("Value"); set => Set("Value", value); }
		public string ValueAreaCode { get => Get<string>("ValueAreaCode"); set => Set("ValueAreaCode", value); }
		public string ValueCountryCode { get => Get<string>("ValueCountryCode"); set => Set("ValueCountryCode", value); }
		public string ValueSubscriberNumber { get => Get<string>("ValueSubscriberNumber"); set => Set("ValueSubscriberNumber", value); }
	}

	public partial class DefaultEmail
	{
		public string Value { get => Get<string>("Value"); set => Set("Value", value); }
	}

	public partial class DefaultWebsite
	{
		public string Value { get => Get<string>("Value"); set => Set("Value", value); }
	}

	public partial class Unit
	{
		public string Name { get => Get<string>("Name"); set => Set("Name", value); }
	}

}

namespace Sage.Accounting.Details
{
	public partial class ActiveUserLogin
	{
	}

	public partial class ContactAddress
	{
	}

	public partial class DefaultTelephone
	{
	}

	public partial class DefaultFax
	{
	}

	public partial class DefaultMobile
	{
	}

	public partial class DefaultEmail
	{
	}

	public partial class DefaultWebsite
	{
	}

	public partial class Unit
	{
	}

}

namespace Sage.Accounting.Details
{
	public partial class ActiveUserLogin
	{
	}

	public partial class ContactAddress
	{
	}

	public partial class DefaultTelephone
	{
	}

	public partial class DefaultFax
	{
	}

	public partial class DefaultMobile
	{
	}

	public partial class DefaultEmail
	{
	}

	public partial class DefaultWebsite
	{
	}

	public partial class Unit
	{
	}

}

namespace Sage.Accounting.Details
{
	public partial class DefaultTaxCode
	{
		public string Code { get => Get<string>("Code"); set => Set("Code", value); }
	}

}
