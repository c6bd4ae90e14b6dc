// Stand-in for the Sage 200 SDK (Sage.Accounting): types of Sage.Accounting.Stock the Sage 200 parts use.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.Stock
{
	public enum BOMItemTypeEnum { BOMItemTypeAssembly, BOMItemTypeDisassembly, BOMItemTypeKit }

	public partial class BinItem : PersistentObject { }

	public partial class BinItems : PersistentObjectCollection<BinItem> { }

	public partial interface IStockMovementSource { }

	public partial interface ITraceableItems { }

	public enum NominalUsageTypeEnum { AccruedReceipts, AccruedReceiptsAndLandedCosts, Issues, NominalUsageTypeAccruedReceipts, NominalUsageTypeIssues, NominalUsageTypePurchase, NominalUsageTypeRevenue, NominalUsageTypeSales, NominalUsageTypeStock, Purchase, Purchases, Revenue, Sales, Stock }

	public partial class ProdGroupSearchCat : PersistentObject { }

	public partial class ProdGroupSearchCats : PersistentObjectCollection<ProdGroupSearchCat> { }

	public partial class ProductGroup : Sage.Accounting.PersistentProductGroup { }

	public enum SOPOrderFulfilmentMethodEnum { DirectToCustomer, FromStock, FulfilmentMethodByHand, FulfilmentMethodDelivery, FulfilmentMethodNotApplicable, MakeToOrder, Normal, ViaStock, SOPOrderFulfilmentMethodName }

	public partial class SearchCategory : Sage.Accounting.PersistentSearchCategory { }

	public partial class SearchValue : PersistentObject { }

	public partial class StockItem : Sage.Accounting.PersistentStockItem { }

	public partial class StockItemPrice : Sage.Accounting.PersistentStockItemPrice { }

	public partial class StockItemSupplier : PersistentObject { }

	public partial class StockItemUnit : PersistentObject { }

	public partial class StockItems : PersistentObjectCollection<StockItem> { }

	public partial class StockMovementActivity : PersistentObject { }

	public partial class StockNominalAnalysisItem : PersistentObject { }

	public partial class TraceableAdjustment { }

	public partial class TraceableAdjustmentItem : PersistentObject { }

	public partial class TraceableItem : PersistentObject { }

	public partial class TraceableItems : PersistentObjectCollection<TraceableItem> { }

	public enum TraceableTransTypeEnum { Build, GoodsIn, GoodsInCredit, GoodsInExpected, GoodsInReceived, ManufacturingIn, ManufacturingInCredit, ProductionCompleted, SalesIssue, SalesOrder, StockIn, TransferIn }

	public enum TraceableTypeEnum { Batch, BatchNo, NONE, NonTraceable, None, NotTraceable, SERIAL_NO, Serial, SerialNo, SerialNumber, TraceableTypeBatch }

	public partial class Warehouse : Sage.Accounting.PersistentWarehouse { }

	public partial class WarehouseItem : Sage.Accounting.PersistentWarehouseItem { }

}

namespace Sage.Accounting.Stock
{
	public partial class CandidateProductGroupSearchCategory : PersistentObject { }

	public partial class CandidateProductGroupSearchValue : PersistentObject { }

	public partial class LocationMovementTransfer : PersistentObject { }

	public partial class ProductGroupBatchAttribute { }

	public partial class ProductGroups : PersistentObjectCollection<ProductGroup> { }

	public partial class STKTraceItemBatchAttribute : Sage.Accounting.PersistentSTKTraceItemBatchAttribute { }

	public partial class STKTraceItemBatchAttributeCoordinator { }

	public partial class STKTraceItemBatchAttributes : PersistentObjectCollection<STKTraceItemBatchAttribute> { }

	public partial class SearchCategories : PersistentObjectCollection<SearchCategory> { }

	public partial class SearchValues : PersistentObjectCollection<SearchValue> { }

	public partial class StockItemNominalCode : PersistentObject { }

	public partial class StockItemPrices : PersistentObjectCollection<StockItemPrice> { }

	public partial class StockItemSearchCatVal : PersistentObject { }

	public partial class StockItemSearchCatVals : PersistentObjectCollection<StockItemSearchCatVal> { }

	public partial class StockItemSuppliers : PersistentObjectCollection<StockItemSupplier> { }

	public enum StockItemTypeEnum { BillOfMaterials, Component, Inventory, Kit, Passive, Serial, ServOrLabItem, Service, StockItem, StockItemTypeMisc, StockItemTypeServiceLabour, StockItemTypeStock }

	public partial class StockItemUnitView : PersistentObject { }

	public partial class StockItemUnitViews : PersistentObjectCollection<StockItemUnitView> { }

	public partial class StockSetting : PersistentObject { }

	public partial class StockSettings : PersistentObjectCollection<StockSetting> { }

	public partial class StockTransferOutMovementActivity : PersistentObject { }

	public partial class TraceableAdjustmentItems : PersistentObjectCollection<TraceableAdjustmentItem>, ITraceableItems { }

	public partial class TraceableBinItem : PersistentObject { }

	public partial class TraceableGoodsInAdjustment : TraceableAdjustment { }

	public partial class Units : PersistentObjectCollection<Sage.Accounting.Details.Unit> { }

	public partial class Warehouses : PersistentObjectCollection<Warehouse> { }

}

namespace Sage.Accounting.Stock
{
	public enum AutoGenerateOptionTypeEnum { AutoGenerationIsTurnedOff, None, NotUsed }

	public enum CostingMethodTypeEnum { Standard, Standard_Cost }

	public enum StockItemStatusEnum { Active, Available, Current, Non_Active, Obsolete }

	public partial class StockLedgerFactory
	{
		public static StockLedgerFactory Factory { get; } = new StockLedgerFactory();
	}

	public enum UnitTypeEnum { UsedForPurchasingAndProduction }

}
