// Stand-in for the Sage 200 SDK (Sage.Accounting): the members of the business objects that only
// Quaberia.WeltaFen.Sage200V12 reads. Values are the row's columns; a related record is read through the
// column holding its key ("<Table>ID").
using System;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting
{
	public partial class PersistentNominalCode
	{
		public string AccountName { get => Get<string>("AccountName"); set => Set("AccountName", value); }
		public string AccountNumber { get => Get<string>("AccountNumber"); set => Set("AccountNumber", value); }
		public string AccountCostCentre { get => Get<string>("AccountCostCentre"); set => Set("AccountCostCentre", value); }
		public string AccountDepartment { get => Get<string>("AccountDepartment"); set => Set("AccountDepartment", value); }
		public Sage.Accounting.Details.NLAccountType NLAccountType => GetRef<Sage.Accounting.Details.NLAccountType>("NLAccountTypeID");
		public decimal BroughtForwardBalance { get => Get<decimal>("BroughtForwardBalance"); set => Set("BroughtForwardBalance", value); }
		public int PeriodsToKeepTransactions { get => Get<int>("PeriodsToKeepTransactions"); set => Set("PeriodsToKeepTransactions", value); }
		public bool AllowJournalsToBePosted { get => Get<bool>("AllowJournalsToBePosted"); set => Set("AllowJournalsToBePosted", value); }
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public DateTime DateTimeCreated { get => Get<DateTime>("DateTimeCreated"); set => Set("DateTimeCreated", value); }
	}

	public partial class PersistentWarehouse
	{
		public string Name { get => Get<string>("Name"); set => Set("Name", value); }
		public string Description { get => Get<string>("Description"); set => Set("Description", value); }
		public bool UseForSalesTrading { get => Get<bool>("UseForSalesTrading"); set => Set("UseForSalesTrading", value); }
		public PersistentCountryCode CountryCode => GetRef<PersistentCountryCode>("SYSCountryCodeID");
		public string PostalName { get => Get<string>("PostalName"); set => Set("PostalName", value); }
		public string AddressLine1 { get => Get<string>("AddressLine1"); set => Set("AddressLine1", value); }
		public string AddressLine2 { get => Get<string>("AddressLine2"); set => Set("AddressLine2", value); }
		public string AddressLine3 { get => Get<string>("AddressLine3"); set => Set("AddressLine3", value); }
		public string AddressLine4 { get => Get<string>("AddressLine4"); set => Set("AddressLine4", value); }
		public string City { get => Get<string>("City"); set => Set("City", value); }
		public string County { get => Get<string>("County"); set => Set("County", value); }
		public string PostCode { get => Get<string>("PostCode"); set => Set("PostCode", value); }
		public string Country { get => Get<string>("Country"); set => Set("Country", value); }
		public string Contact { get => Get<string>("Contact"); set => Set("Contact", value); }
		public string TelephoneNo { get => Get<string>("TelephoneNo"); set => Set("TelephoneNo", value); }
		public string FaxNo { get => Get<string>("FaxNo"); set => Set("FaxNo", value); }
		public string EmailAddress { get => Get<string>("EmailAddress"); set => Set("EmailAddress", value); }
		public string WebAddress { get => Get<string>("WebAddress"); set => Set("WebAddress", value); }
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public DateTime DateTimeCreated { get => Get<DateTime>("DateTimeCreated"); set => Set("DateTimeCreated", value); }
	}

	public partial class PersistentCountryCode
	{
		public string Name { get => Get<string>("Name"); set => Set("Name", value); }
		public string Code { get => Get<string>("Code"); set => Set("Code", value); }
		public bool EU { get => Get<bool>("EU"); set => Set("EU", value); }
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public DateTime DateTimeCreated { get => Get<DateTime>("DateTimeCreated"); set => Set("DateTimeCreated", value); }
	}

	public partial class PersistentPLPostedSupplierTran
	{
		public Sage.Accounting.Details.PLSupplierAccount PLSupplierAccount => GetRef<Sage.Accounting.Details.PLSupplierAccount>("PLSupplierAccountID");
		/// <summary>The transaction's bank account; an empty one for a transaction without (an invoice or credit note).</summary>
		public Sage.Accounting.Details.CBAccount CBAccount => GetRef<Sage.Accounting.Details.CBAccount>("CBAccountID") ?? new Sage.Accounting.Details.CBAccount();
		public Sage.Accounting.Details.SYSTraderTranType SYSTraderTranType => GetRef<Sage.Accounting.Details.SYSTraderTranType>("SYSTraderTranTypeID");
		public decimal GoodsValueInAccountCurrency { get => Get<decimal>("GoodsValueInAccountCurrency"); set => Set("GoodsValueInAccountCurrency", value); }
		public decimal TaxValue { get => Get<decimal>("TaxValue"); set => Set("TaxValue", value); }
		public decimal AllocatedValue { get => Get<decimal>("AllocatedValue"); set => Set("AllocatedValue", value); }
		public string TransactionReference { get => Get<string>("TransactionReference"); set => Set("TransactionReference", value); }
		public string SecondReference { get => Get<string>("SecondReference"); set => Set("SecondReference", value); }
		public DateTime TransactionDate { get => Get<DateTime>("TransactionDate"); set => Set("TransactionDate", value); }
		public long UniqueReferenceNumber { get => Get<long>("UniqueReferenceNumber"); set => Set("UniqueReferenceNumber", value); }
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public DateTime DateTimeCreated { get => Get<DateTime>("DateTimeCreated"); set => Set("DateTimeCreated", value); }
	}

	public partial class PersistentPLAllocationHeader
	{
		public Sage.Accounting.Details.PLSupplierAccount PLSupplierAccount => GetRef<Sage.Accounting.Details.PLSupplierAccount>("PLSupplierAccountID");
		public DbKey PLAllocationTypeDbKey { get => Get<DbKey>("PLAllocationTypeID"); set => Set("PLAllocationTypeID", value); }
		public DateTime AllocationDate { get => Get<DateTime>("AllocationDate"); set => Set("AllocationDate", value); }
		/// <summary>The allocation lines of the session (PLAllocationTran rows holding its key).</summary>
		public PersistentPLAllocationTrans PLAllocationTrans
		{
			get
			{
				return V12Children.Of<PersistentPLAllocationTrans>(this, "PLAllocationHeaderID");
			}
		}
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public DateTime DateTimeCreated { get => Get<DateTime>("DateTimeCreated"); set => Set("DateTimeCreated", value); }
	}

	[Serializable]
	public partial class PersistentPLAllocationTrans : PersistentObjectCollection<PersistentPLAllocationTran> { }


	public partial class PersistentCustomerDiscountGroup
	{
		public string Name { get => Get<string>("Name"); set => Set("Name", value); }
		public string Description { get => Get<string>("Description"); set => Set("Description", value); }
		/// <summary>The group's product group discounts (CustProdGroupDiscount rows holding its key).</summary>
		public PersistentCustProdGroupDiscounts CustProdGroupDiscounts => V12Children.Of<PersistentCustProdGroupDiscounts>(this, "CustomerDiscountGroupID");
		/// <summary>The group's stock item discounts (CustStockItemDiscount rows holding its key).</summary>
		public PersistentCustStockItemDiscounts CustStockItemDiscounts => V12Children.Of<PersistentCustStockItemDiscounts>(this, "CustomerDiscountGroupID");
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public DateTime DateTimeCreated { get => Get<DateTime>("DateTimeCreated"); set => Set("DateTimeCreated", value); }
	}

	public partial class PersistentCustProdGroupDiscount
	{
		public DbKey ProductGroupDiscountDbKey { get => Get<DbKey>("ProductGroupDiscountID"); set => Set("ProductGroupDiscountID", value); }
		public PersistentProductGroupDiscount ProductGroupDiscount => GetRef<PersistentProductGroupDiscount>("ProductGroupDiscountID");
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public DateTime DateTimeCreated { get => Get<DateTime>("DateTimeCreated"); set => Set("DateTimeCreated", value); }
	}

	public partial class PersistentCustStockItemDiscount
	{
		public DbKey StockItemDiscountDbKey { get => Get<DbKey>("StockItemDiscountID"); set => Set("StockItemDiscountID", value); }
		public PersistentStockItemDiscount StockItemDiscount => GetRef<PersistentStockItemDiscount>("StockItemDiscountID");
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public DateTime DateTimeCreated { get => Get<DateTime>("DateTimeCreated"); set => Set("DateTimeCreated", value); }
	}

	public partial class PersistentProductGroupDiscount
	{
		public string Name { get => Get<string>("Name"); set => Set("Name", value); }
		public DbKey ProductGroupDbKey { get => Get<DbKey>("ProductGroupID"); set => Set("ProductGroupID", value); }
		public PersistentProductGroup ProductGroup => GetRef<PersistentProductGroup>("ProductGroupID");
		/// <summary>The discount's quantity breaks (ProdGroupQtyDiscBreak rows holding its key).</summary>
		public PersistentProductGroupQtyDiscBreaks ProductGroupQtyDiscBreaks => V12Children.Of<PersistentProductGroupQtyDiscBreaks>(this, "ProductGroupDiscountID");
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public DateTime DateTimeCreated { get => Get<DateTime>("DateTimeCreated"); set => Set("DateTimeCreated", value); }
	}

	[Serializable]
	[PersistentObject("ProdGroupQtyDiscBreak")]
	public partial class PersistentProductGroupQtyDiscBreak : PersistentObject
	{
		public decimal QuantityMoreThan { get => Get<decimal>("QuantityMoreThan"); set => Set("QuantityMoreThan", value); }
		public decimal DiscountPercentValue { get => Get<decimal>("DiscountPercentValue"); set => Set("DiscountPercentValue", value); }
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public DateTime DateTimeCreated { get => Get<DateTime>("DateTimeCreated"); set => Set("DateTimeCreated", value); }
	}

	[Serializable]
	public partial class PersistentProductGroupQtyDiscBreaks : PersistentObjectCollection<PersistentProductGroupQtyDiscBreak> { }

	public partial class PersistentDiscountType
	{
		public string Name { get => Get<string>("Name"); set => Set("Name", value); }
	}

	public partial class PersistentStockItemDiscount
	{
		public string Name { get => Get<string>("Name"); set => Set("Name", value); }
		public PersistentDiscountType DiscountType => GetRef<PersistentDiscountType>("DiscountTypeID");
		public DbKey StockItemDbKey { get => Get<DbKey>("StockItemID"); set => Set("StockItemID", value); }
		public PersistentStockItem StockItem => GetRef<PersistentStockItem>("StockItemID");
		public Sage.Accounting.Stock.StockItemUnit StockItemUnit => GetRef<Sage.Accounting.Stock.StockItemUnit>("StockItemUnitID");
		public DbKey CurrencyDbKey { get => Get<DbKey>("SYSCurrencyID"); set => Set("SYSCurrencyID", value); }
		public Sage.Accounting.Details.SYSCurrency Currency => GetRef<Sage.Accounting.Details.SYSCurrency>("SYSCurrencyID");
		/// <summary>The discount's quantity breaks (StockItemQtyDiscBreak rows holding its key).</summary>
		public PersistentStockItemQtyDiscBreaks StockItemQtyDiscBreaks => V12Children.Of<PersistentStockItemQtyDiscBreaks>(this, "StockItemDiscountID");
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public DateTime DateTimeCreated { get => Get<DateTime>("DateTimeCreated"); set => Set("DateTimeCreated", value); }
	}

	[Serializable]
	public partial class PersistentStockItemQtyDiscBreaks : PersistentObjectCollection<PersistentStockItemQtyDiscBreak> { }

	public partial class PersistentStockItemQtyDiscBreak
	{
		public decimal QuantityMoreThan { get => Get<decimal>("QuantityMoreThan"); set => Set("QuantityMoreThan", value); }
		public decimal DiscountAmountValue { get => Get<decimal>("DiscountAmountValue"); set => Set("DiscountAmountValue", value); }
		public decimal DiscountPercentValue { get => Get<decimal>("DiscountPercentValue"); set => Set("DiscountPercentValue", value); }
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public DateTime DateTimeCreated { get => Get<DateTime>("DateTimeCreated"); set => Set("DateTimeCreated", value); }
	}

	public partial class PersistentStockItem
	{
		public string Code { get => Get<string>("Code"); set => Set("Code", value); }
		public string Name { get => Get<string>("Name"); set => Set("Name", value); }
		public DbKey ProductGroupDbKey { get => Get<DbKey>("ProductGroupID"); set => Set("ProductGroupID", value); }
		public PersistentProductGroup ProductGroup => GetRef<PersistentProductGroup>("ProductGroupID");
		/// <summary>The item's prices (StockItemPrice rows holding its key).</summary>
		public PersistentStockItemPrices StockItemPrices => V12Children.Of<PersistentStockItemPrices>(this, "StockItemID");
	}

	[Serializable]
	public partial class PersistentStockItemPrices : PersistentObjectCollection<PersistentStockItemPrice> { }

	public partial class PersistentStockItemPrice
	{
		public decimal Price { get => Get<decimal>("Price"); set => Set("Price", value); }
		public DbKey PriceBandDbKey { get => Get<DbKey>("PriceBandID"); set => Set("PriceBandID", value); }
		public PersistentPriceBand PriceBand => GetRef<PersistentPriceBand>("PriceBandID");
		public bool UseStandard { get => Get<bool>("UseStandard"); set => Set("UseStandard", value); }
		public DbKey ItemDbKey { get => Get<DbKey>("StockItemID"); set => Set("StockItemID", value); }
		public PersistentStockItem Item => GetRef<PersistentStockItem>("StockItemID");
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public DateTime DateTimeCreated { get => Get<DateTime>("DateTimeCreated"); set => Set("DateTimeCreated", value); }
	}

	public partial class PersistentPriceBand
	{
		public bool ThisIsTheStandardBand { get => Get<bool>("ThisIsTheStandardBand"); set => Set("ThisIsTheStandardBand", value); }
	}

	public partial class PersistentProductGroup
	{
		public string Code { get => Get<string>("Code"); set => Set("Code", value); }
		public string Description { get => Get<string>("Description"); set => Set("Description", value); }
	}

	public partial class PersistentSLAllocationHeader
	{
		public PersistentCustomer SLCustomerAccount => GetRef<PersistentCustomer>("SLCustomerAccountID");
		public DbKey SLAllocationTypeDbKey { get => Get<DbKey>("SLAllocationTypeID"); set => Set("SLAllocationTypeID", value); }
		public DateTime AllocationDate { get => Get<DateTime>("AllocationDate"); set => Set("AllocationDate", value); }
		/// <summary>The allocation lines of the session (SLAllocationTran rows holding its key).</summary>
		public PersistentSLAllocationTrans SLAllocationTrans => V12Children.Of<PersistentSLAllocationTrans>(this, "SLAllocationHeaderID");
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public DateTime DateTimeCreated { get => Get<DateTime>("DateTimeCreated"); set => Set("DateTimeCreated", value); }
	}

	[Serializable]
	public partial class PersistentSLAllocationTrans : PersistentObjectCollection<PersistentSLAllocationTran> { }

	public partial class PersistentSLAllocationTran
	{
		public PersistentSLPostedCustomerTran SLPostedCustomerTran => GetRef<PersistentSLPostedCustomerTran>("SLPostedCustomerTranID");
		public decimal AllocationValue { get => Get<decimal>("AllocationValue"); set => Set("AllocationValue", value); }
	}

	public partial class PersistentSOPDespatchReceipt
	{
		public string DocumentNo { get => Get<string>("DocumentNo"); set => Set("DocumentNo", value); }
		public DateTime DespatchReceiptDate { get => Get<DateTime>("DespatchReceiptDate"); set => Set("DespatchReceiptDate", value); }
		public PersistentSOPOrderReturn SOPOrder => GetRef<PersistentSOPOrderReturn>("SOPOrderReturnID");
		/// <summary>The note's lines (SOPDespatchReceiptLine rows holding its key).</summary>
		public PersistentSOPDespatchReceiptLines SOPDespatchReceiptLines => V12Children.Of<PersistentSOPDespatchReceiptLines>(this, "SOPDespatchReceiptID");
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public DateTime DateTimeCreated { get => Get<DateTime>("DateTimeCreated"); set => Set("DateTimeCreated", value); }
	}

	[Serializable]
	public partial class PersistentSOPDespatchReceiptLines : PersistentObjectCollection<PersistentSOPDespatchReceiptLine> { }

	public partial class PersistentSOPDespatchReceiptLine
	{
		public DateTime DespatchReceiptDate { get => Get<DateTime>("DespatchReceiptDate"); set => Set("DespatchReceiptDate", value); }
		public decimal DespatchReceiptQuantity { get => Get<decimal>("DespatchReceiptQuantity"); set => Set("DespatchReceiptQuantity", value); }
		public PersistentSOPOrderReturnLine SOPOrderReturnLine => GetRef<PersistentSOPOrderReturnLine>("SOPOrderReturnLineID");
		public DateTime DateTimeCreated { get => Get<DateTime>("DateTimeCreated"); set => Set("DateTimeCreated", value); }
	}

	public partial class PersistentPriceBand
	{
		public string Name { get => Get<string>("Name"); set => Set("Name", value); }
		public DbKey CurrencyDbKey { get => Get<DbKey>("SYSCurrencyID"); set => Set("SYSCurrencyID", value); }
		public PersistentFinancialCurrency Currency => GetRef<PersistentFinancialCurrency>("SYSCurrencyID");
		/// <summary>The band's prices (StockItemPrice rows holding its key); one collection for the record, so a filter set on it stays for its finds.</summary>
		public PersistentStockItemPrices StockItemPrices => _stockItemPrices ?? (_stockItemPrices = V12Children.Of<PersistentStockItemPrices>(this, "PriceBandID"));
		[NonSerialized]
		private PersistentStockItemPrices _stockItemPrices;
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public DateTime DateTimeCreated { get => Get<DateTime>("DateTimeCreated"); set => Set("DateTimeCreated", value); }
	}

	public partial class PersistentProductGroup
	{
		/// <summary>The group's key column, named as the code filters on it.</summary>
		public DbKey ProductGroup => PrimaryKey;
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public DateTime DateTimeCreated { get => Get<DateTime>("DateTimeCreated"); set => Set("DateTimeCreated", value); }
	}

	public partial class PersistentFinancialCurrency
	{
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public DateTime DateTimeCreated { get => Get<DateTime>("DateTimeCreated"); set => Set("DateTimeCreated", value); }
	}

	public partial class PersistentPLAllocationTran
	{
		public PersistentPLPostedSupplierTran PLPostedSupplierTran => GetRef<PersistentPLPostedSupplierTran>("PLPostedSupplierTranID");
		public decimal AllocationValue { get => Get<decimal>("AllocationValue"); set => Set("AllocationValue", value); }
	}
}

namespace Sage.Accounting
{
	/// <summary>The child records of a record: the rows of the collection's table holding its key.</summary>
	internal static class V12Children
	{
		public static T Of<T>(PersistentObject parent, string keyColumn) where T : PersistentObjectCollection, new()
		{
			T children = new T();
			children.Query.Filters.Add(new Filter(keyColumn, parent.PrimaryKey.Value));
			return children;
		}
	}
}

namespace Sage.Accounting.Stock
{
	public partial class StockItemUnit
	{
		public DbKey UnitDbKey { get => Get<DbKey>("UnitID"); set => Set("UnitID", value); }
		public Sage.Accounting.Details.Unit Unit => GetRef<Sage.Accounting.Details.Unit>("UnitID");
	}
}

namespace Sage.Accounting.Details
{
	/// <summary>A currency (SYSCurrency row) and its ISO code.</summary>
	public partial class SYSCurrency : PersistentObject
	{
		public Sage.Accounting.PersistentSYSCurrencyISOCode SYSCurrencyISOCode => GetRef<Sage.Accounting.PersistentSYSCurrencyISOCode>("SYSCurrencyISOCodeID");
	}

	/// <summary>A nominal account type (NLAccountType row).</summary>
	public partial class NLAccountType : PersistentObject
	{
		public string Name { get => Get<string>("Name"); set => Set("Name", value); }
	}

	/// <summary>A supplier account (PLSupplierAccount row).</summary>
	public partial class PLSupplierAccount : PersistentObject
	{
		public string SupplierAccountNumber { get => Get<string>("SupplierAccountNumber"); set => Set("SupplierAccountNumber", value); }
	}
}
