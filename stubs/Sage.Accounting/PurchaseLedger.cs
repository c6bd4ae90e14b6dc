// Stand-in for the Sage 200 SDK (Sage.Accounting): types of Sage.Accounting.PurchaseLedger the Sage 200 parts use.
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.PurchaseLedger
{
	[PersistentObject("PLSupplierAccount")]
	public partial class Supplier : Sage.Accounting.TradeLedger.Trader { }

	public partial class SupplierAddress : PersistentObject { }

	[PersistentObject("PLSupplierContact")]
	public partial class SupplierContact : PersistentObject { }

	[PersistentObject("PLSupplierContactValue")]
	public partial class SupplierContactValue : PersistentObject { }

	public partial class SupplierContactValues : PersistentObjectCollection<SupplierContactValue> { }

	public partial class Suppliers : Sage.Accounting.TradeLedger.Traders
	{
		protected override Type ItemType => typeof(Supplier);
		public new Supplier First => (Supplier)FirstItem;
		public new Supplier this[int index] => (Supplier)Items[index];
		/// <summary>A new supplier with the ledger's defaults: its default tax code and the base currency.</summary>
		public new Supplier AddNew()
		{
			Supplier supplier = (Supplier)AddNewItem();
			supplier.Row["DefaultTaxCodeID"] = PurchaseLedgerFactory.Factory.Fetch().GetValue("DefaultTaxCodeID");
			supplier.SupplierAccount.Currency = Sage.Accounting.SystemManager.FinancialCurrencyFactory.Factory.GetBaseCurrency();
			return supplier;
		}
		public new IEnumerator<Supplier> GetEnumerator() => System.Linq.Enumerable.Cast<Supplier>(Items).ToList().GetEnumerator();
	}

}

namespace Sage.Accounting.PurchaseLedger
{
	public partial class PendingPurchaseBatchEntry : PersistentObject { }

	public partial class PostedPurchaseAccountEntries : Sage.Accounting.TradeLedger.PostedTradingAccountEntries
	{
		protected override Type ItemType => typeof(PostedPurchaseAccountEntry);
	}

	public partial class PostedPurchaseAccountEntriesFactory
	{
		public static PostedPurchaseAccountEntriesFactory Factory { get; } = new PostedPurchaseAccountEntriesFactory();
	}

	/// <summary>A posted supplier transaction: the PLPostedSupplierTran row that the transaction exports read.</summary>
	[PersistentObject("PLPostedSupplierTran")]
	public partial class PostedPurchaseAccountEntry : Sage.Accounting.TradeLedger.PostedTradingAccountEntry { }

	public partial class SuppliersFactory
	{
		public static SuppliersFactory Factory { get; } = new SuppliersFactory();
	}

}

namespace Sage.Accounting.PurchaseLedger
{
	public partial class PurchaseLedgerFactory
	{
		public static PurchaseLedgerFactory Factory { get; } = new PurchaseLedgerFactory();
	}

	public partial class PurchaseModuleFactory
	{
		public static PurchaseModuleFactory Factory { get; } = new PurchaseModuleFactory();
	}

}
