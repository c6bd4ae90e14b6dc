// Stand-in for the Sage 200 SDK (Sage.Accounting): the stock movements that the v10 stock transaction
// import posts (adjustments in and out, write-offs, goods out to a customer), written from its callers
// over the company store. A posted movement changes the holding of the item in its warehouse and of the
// item, and is kept as a history entry (a row of StockMovementActivity), with its nominal postings
// (rows of StockNominalAnalysisItem) when it generates them. A transfer moves stock from one bin of the item to
// another (and between the warehouse holdings when the bins are in different warehouses), kept as its goods out
// entry (a row of StockTransferOutMovementActivity); the bins of an item are looked up through the bin and
// warehouse view.
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.Stock
{
	/// <summary>The kind of a stock movement: in, out, written off, or goods out to a customer.</summary>
	public enum StockMovementActivityTypeEnum { AdjustmentIn, AdjustmentOut, WriteOff, GoodsOut }

	public partial class StockMovementActivity
	{
		private List<StockNominalAnalysisItem> _nominalAnalysisItems;

		public StockItem StockItem { get => GetRef<StockItem>("StockItemID"); set => SetRef("StockItemID", value); }
		public WarehouseItem WarehouseItem { get => GetRef<WarehouseItem>("WarehouseItemID"); set => SetRef("WarehouseItemID", value); }
		public StockMovementActivityTypeEnum ActivityType { get => Get<StockMovementActivityTypeEnum>("ActivityType"); set => Set("ActivityType", value); }
		public decimal Quantity { get => Get<decimal>("Quantity"); set => Set("Quantity", value); }
		public decimal CostPrice { get => Get<decimal>("CostPrice"); set => Set("CostPrice", value); }
		public decimal SalesPrice { get => Get<decimal>("SalesPrice"); set => Set("SalesPrice", value); }
		public DateTime ActivityDate { get => Get<DateTime>("ActivityDate"); set => Set("ActivityDate", value); }
		public string Reference { get => Get<string>("Reference"); set => Set("Reference", value); }
		public string SecondReference { get => Get<string>("SecondReference"); set => Set("SecondReference", value); }
		public string Memo { get => Get<string>("Memo"); set => Set("Memo", value); }
		public bool GenerateHistoryPostings { get => Get<bool>("GenerateHistoryPostings"); set => Set("GenerateHistoryPostings", value); }
		public long HistoryEntryID => KeyValue;

		/// <summary>Who the stock goes to or comes from (a write-off category, a customer); kept as its table and key.</summary>
		public IStockMovementSource Source
		{
			set
			{
				PersistentObject source = value as PersistentObject;
				Set("SourceTable", source?.TableName);
				Set("SourceID", source?.KeyValue);
			}
		}

		/// <summary>The credit (first) and debit (second) nominal postings of the movement, from the item's nominal codes.</summary>
		public List<StockNominalAnalysisItem> NominalAnalysisItems
		{
			get
			{
				if (_nominalAnalysisItems == null)
					_nominalAnalysisItems = new List<StockNominalAnalysisItem> { new StockNominalAnalysisItem(), new StockNominalAnalysisItem() };
				return _nominalAnalysisItems;
			}
		}

		/// <summary>
		/// Posts the movement: checks it as the accounts program does (a known item held in the
		/// warehouse, a quantity above zero, enough stock for what goes out unless the product group
		/// lets levels go negative or the warning is allowed), moves the stock and keeps the entry.
		/// </summary>
		public void Post()
		{
			StockItem item = StockItem;
			WarehouseItem location = WarehouseItem;
			if (item == null)
				throw new InvalidOperationException("The stock item of the movement is not set.");
			if (location == null || Convert.ToInt64(location.Row["ItemID"]) != item.KeyValue)
				throw new InvalidOperationException("The stock item " + item.Code + " is not held in the warehouse of the movement.");
			if (Quantity <= 0)
				throw new InvalidOperationException("The quantity of a stock movement must be more than zero.");
			bool goesOut = ActivityType != StockMovementActivityTypeEnum.AdjustmentIn;
			decimal change = goesOut ? -Quantity : Quantity;
			Sage.Accounting.Details.Holding holding = location.Holding;
			if (goesOut)
			{
				ProductGroup group = item.ProductGroup;
				bool negativeAllowed = group != null && group.Row.ContainsKey("CanItemLevelsGoNegative") && Convert.ToBoolean(group.Row["CanItemLevelsGoNegative"]);
				if (!negativeAllowed && holding.QuantityInStock < Quantity
					&& !Sage.Accounting.Application.AllowableWarnings.IsAllowed(this, typeof(Sage.Accounting.Exceptions.StockLevelBelowZeroException)))
					throw new Sage.Accounting.Exceptions.StockLevelBelowZeroException("The stock level of " + item.Code + " would fall below zero (" + holding.QuantityInStock + " in stock, " + Quantity + " to go out).");
				if (!negativeAllowed && holding.FreeStockAvailable < Quantity
					&& !Sage.Accounting.Application.AllowableWarnings.IsAllowed(this, typeof(Sage.Accounting.Exceptions.InsufficientFreeStockException)))
					throw new Sage.Accounting.Exceptions.InsufficientFreeStockException("There is not enough free stock of " + item.Code + " (" + holding.FreeStockAvailable + " free, " + Quantity + " to go out).");
			}
			holding.QuantityInStock += change;
			holding.FreeStockAvailable += change;
			location.Update();
			Sage.Accounting.Details.Holding total = item.Holding;
			total.QuantityInStock += change;
			total.FreeStockAvailable += change;
			item.Update();
			if (ActivityDate == DateTime.MinValue)
				ActivityDate = DateTime.Today;
			Update();
			if (GenerateNominalPostings)
			{
				decimal value = Quantity * CostPrice;
				for (int i = 0; i < NominalAnalysisItems.Count; i++)
				{
					StockNominalAnalysisItem posting = NominalAnalysisItems[i];
					if (posting.NominalCode == null)
						throw new InvalidOperationException("The movement has no " + (i == 0 ? "credit" : "debit") + " nominal code to post to.");
					posting.Row["StockMovementActivityID"] = KeyValue;
					posting.Row["Amount"] = i == 0 ? -value : value;
					posting.Update();
				}
			}
		}
	}

	public partial class StockItem
	{
		public StockItemTypeEnum ItemType { get => Get<StockItemTypeEnum>("ItemType"); set => Set("ItemType", value); }
	}

	public partial class LocationMovementTransfer
	{
		/// <summary>
		/// Posts the transfer: checks it as the accounts program does (two different bins of the item, a
		/// quantity above zero, enough stock in the bin it leaves unless the warning is allowed), moves the
		/// stock and keeps the goods out entry (the transfer's GoodsOutMovement).
		/// </summary>
		public void Post()
		{
			StockItem item = StockItem;
			BinItem from = LocationFrom, to = LocationTo;
			if (item == null || from == null || to == null)
				throw new InvalidOperationException("The stock item and both locations of the transfer must be set.");
			if (Convert.ToInt64(from.Row["ItemID"]) != item.KeyValue || Convert.ToInt64(to.Row["ItemID"]) != item.KeyValue)
				throw new InvalidOperationException("The locations of the transfer do not hold the stock item " + item.Code + ".");
			if (from.KeyValue == to.KeyValue)
				throw new InvalidOperationException("A transfer needs two different locations.");
			decimal quantity = TransferQuantity;
			if (quantity <= 0)
				throw new InvalidOperationException("The quantity to transfer must be more than zero.");
			Sage.Accounting.Details.Holding holding = from.Holding;
			if (holding.QuantityInStock < quantity && !Sage.Accounting.Application.AllowableWarnings.IsAllowed(this, typeof(Sage.Accounting.Exceptions.StockLevelBelowZeroException)))
				throw new Sage.Accounting.Exceptions.StockLevelBelowZeroException("The stock level of " + item.Code + " in bin " + from.BinName + " would fall below zero.");
			if (holding.FreeStockAvailable < quantity && !Sage.Accounting.Application.AllowableWarnings.IsAllowed(this, typeof(Sage.Accounting.Exceptions.InsufficientFreeStockException)))
				throw new Sage.Accounting.Exceptions.InsufficientFreeStockException("There is not enough free stock of " + item.Code + " in bin " + from.BinName + ".");
			Move(from.Holding, -quantity);
			from.Update();
			Move(to.Holding, quantity);
			to.Update();
			long fromWarehouse = Convert.ToInt64(from.GetValue("WarehouseID") ?? 0L), toWarehouse = Convert.ToInt64(to.GetValue("WarehouseID") ?? 0L);
			if (fromWarehouse != toWarehouse)
			{
				foreach (WarehouseItem location in item.Warehouses)
				{
					long warehouse = Convert.ToInt64(location.GetValue("WarehouseID") ?? 0L);
					if (warehouse != fromWarehouse && warehouse != toWarehouse)
						continue;
					Move(location.Holding, warehouse == fromWarehouse ? -quantity : quantity);
					location.Update();
				}
			}
			StockTransferOutMovementActivity goodsOut = new StockTransferOutMovementActivity();
			goodsOut.Row["StockItemID"] = item.KeyValue;
			goodsOut.Row["LocationFromID"] = from.KeyValue;
			goodsOut.Row["LocationToID"] = to.KeyValue;
			goodsOut.Row["Quantity"] = quantity;
			goodsOut.Row["Reference"] = Reference;
			goodsOut.Row["SecondReference"] = SecondReference;
			goodsOut.Row["Memo"] = Memo;
			goodsOut.Row["TransferDate"] = TransferDate == DateTime.MinValue ? DateTime.Today : TransferDate;
			goodsOut.Update();
			goodsOut.HistoryEntryID = goodsOut.KeyValue;
			goodsOut.Update();
			// The transfer itself is not kept: its goods out entry is.
			Row["GoodsOutMovement"] = goodsOut;
		}

		private static void Move(Sage.Accounting.Details.Holding holding, decimal change)
		{
			holding.QuantityInStock += change;
			holding.FreeStockAvailable += change;
		}
	}
}

namespace Sage.Accounting.Stock.Views
{
	public partial class BinItemWarehouseViews
	{
		/// <summary>Reads the view: a row for each bin of a stock item, with the bin's item (ItemDbKey), its warehouse's Name and its BinName.</summary>
		public new void Find(Query query)
		{
			List<StoreRow> view = Store.Table(PersistentObject.TableOf(typeof(BinItemWarehouseView)));
			List<StoreRow> rows = new List<StoreRow>();
			foreach (StoreRow bin in Store.Table(PersistentObject.TableOf(typeof(BinItem))).ToList())
			{
				object warehouseKey = Query.Value(bin, "WarehouseID");
				StoreRow warehouse = warehouseKey == null ? null : Store.Table(PersistentObject.TableOf(typeof(Warehouse))).FirstOrDefault(r => Convert.ToInt64(r["WarehouseID"]) == Convert.ToInt64(warehouseKey));
				rows.Add(new StoreRow
				{
					["BinItemWarehouseViewID"] = bin["BinItemID"],
					["BinItemID"] = bin["BinItemID"],
					["ItemID"] = Query.Value(bin, "ItemID"),
					["Name"] = warehouse == null ? null : warehouse["Name"],
					["BinName"] = Query.Value(bin, "BinName"),
				});
			}
			// The view's rows are there only while the query reads them.
			view.AddRange(rows);
			try
			{
				base.Find(query);
			}
			finally
			{
				view.RemoveAll(r => rows.Contains(r));
			}
		}
	}
}

namespace Sage.Accounting.Commercials
{
	public partial class WriteOffCategory : Sage.Accounting.Stock.IStockMovementSource
	{
	}
}

namespace Sage.Accounting.SalesLedger
{
	public partial class Customer : Sage.Accounting.Stock.IStockMovementSource
	{
	}

	/// <summary>Reads a customer by its account number.</summary>
	public partial class CustomerFactory
	{
		public static CustomerFactory Factory { get; } = new CustomerFactory();

		/// <summary>The customer of the account number; throws when the ledger holds none.</summary>
		public Customer Fetch(string accountNumber)
		{
			Customers customers = new Customers();
			customers.Query.Filters.Add(new Filter("CustomerAccountNumber", accountNumber));
			customers.Query.Find();
			if (customers.First == null)
				throw new Sage.Accounting.Exceptions.Ex20257Exception("The customer account " + accountNumber + " does not exist.");
			return customers.First;
		}
	}
}
