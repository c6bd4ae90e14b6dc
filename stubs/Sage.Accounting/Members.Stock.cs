// Stand-in for the Sage 200 SDK (Sage.Accounting): the members of Sage.Accounting.Stock the Sage 200 parts call.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.Stock
{
	public partial class StockItem
	{
		public string Barcode { get => Get<string>("Barcode"); set => Set("Barcode", value); }
		public string Name { get => Get<string>("Name"); set => Set("Name", value); }
		public Sage.Accounting.Stock.TraceableTypeEnum TraceableType { get => Get<Sage.Accounting.Stock.TraceableTypeEnum>("TraceableType"); set => Set("TraceableType", value); }
		public DbKey Item => PrimaryKey;
		public bool AllowSalesOrder { get => Get<bool>("AllowSalesOrder"); set => Set("AllowSalesOrder", value); }
		public decimal AverageBuyingPrice { get => Get<decimal>("AverageBuyingPrice"); set => Set("AverageBuyingPrice", value); }
		public decimal StandardCost { get => Get<decimal>("StandardCost"); set => Set("StandardCost", value); }
		public string CommodityCode { get => Get<string>("CommodityCode"); set => Set("CommodityCode", value); }
		public string Description { get => Get<string>("Description"); set => Set("Description", value); }
		public Sage.Accounting.Stock.ProductGroup ProductGroup { get => GetRef<Sage.Accounting.Stock.ProductGroup>(TableOf(typeof(Sage.Accounting.Stock.ProductGroup)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.Stock.ProductGroup)) + "ID", value); }
		public Sage.Accounting.Stock.BOMItemTypeEnum BOMItemType { get => Get<Sage.Accounting.Stock.BOMItemTypeEnum>("BOMItemType"); set => Set("BOMItemType", value); }
		public string Manufacturer { get => Get<string>("Manufacturer"); set => Set("Manufacturer", value); }
		public string PartNumber { get => Get<string>("PartNumber"); set => Set("PartNumber", value); }
		public Sage.Accounting.Details.Holding Holding { get => Owned<Sage.Accounting.Details.Holding>("Holding"); set => SetOwned("Holding", value); }
		public Sage.Accounting.Stock.StockItemStatusEnum StockItemStatus { get => Get<Sage.Accounting.Stock.StockItemStatusEnum>("StockItemStatus"); set => Set("StockItemStatus", value); }
		public string DefaultDespatchNoteComment { get => Get<string>("DefaultDespatchNoteComment"); set => Set("DefaultDespatchNoteComment", value); }
		public string DefaultPickingListComment { get => Get<string>("DefaultPickingListComment"); set => Set("DefaultPickingListComment", value); }
		public bool UseDescriptionOnDocs { get => Get<bool>("UseDescriptionOnDocs"); set => Set("UseDescriptionOnDocs", value); }
		public string Code { get => Get<string>("Code"); set => Set("Code", value); }
		public Sage.Accounting.TaxModule.TaxCode TaxCode { get => GetRef<Sage.Accounting.TaxModule.TaxCode>(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID", value); }
		public string StockUnitName { get => Get<string>("StockUnitName"); set => Set("StockUnitName", value); }
		public decimal Weight { get => Get<decimal>("Weight"); set => Set("Weight", value); }
		public Sage.Accounting.Stock.SOPOrderFulfilmentMethodEnum SOPOrderFulfilmentMethod { get => Get<Sage.Accounting.Stock.SOPOrderFulfilmentMethodEnum>("SOPOrderFulfilmentMethod"); set => Set("SOPOrderFulfilmentMethod", value); }
		public DateTime InactiveDate { get => Get<DateTime>("InactiveDate"); set => Set("InactiveDate", value); }
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public Sage.Accounting.Stock.StockItemPrices StockItemPrices => Children<Sage.Accounting.Stock.StockItemPrices>();
		public DateTime DateTimeCreated { get => Get<DateTime>("DateTimeCreated"); set => Set("DateTimeCreated", value); }
		public Sage.Accounting.Stock.StockItemNominalCodes NominalCodes => Children<Sage.Accounting.Stock.StockItemNominalCodes>();
		public Sage.Accounting.Stock.WarehouseItems Warehouses => Children<Sage.Accounting.Stock.WarehouseItems>();
		public Sage.Accounting.Stock.StockItemSearchCatVals StockItemSearchCatVals => Children<Sage.Accounting.Stock.StockItemSearchCatVals>();
		public Sage.Accounting.Stock.StockItemUnits Units => Children<Sage.Accounting.Stock.StockItemUnits>();
		public void Dispose() { }
		public Sage.Accounting.Stock.StockItemSuppliers Suppliers => Children<Sage.Accounting.Stock.StockItemSuppliers>();
		public bool IsSOPProduct { get => Get<bool>("IsSOPProduct"); set => Set("IsSOPProduct", value); }
		public Sage.Accounting.Stock.CostingMethodTypeEnum CostingMethod { get => Get<Sage.Accounting.Stock.CostingMethodTypeEnum>("CostingMethod"); set => Set("CostingMethod", value); }
		public Sage.Accounting.Details.StockUnitOfMeasure StockUnitOfMeasure { get => Owned<Sage.Accounting.Details.StockUnitOfMeasure>("StockUnitOfMeasure"); set => SetOwned("StockUnitOfMeasure", value); }
		
		public Sage.Accounting.Stock.BinItems Locations => Children<Sage.Accounting.Stock.BinItems>();
		
		public DbKey ProductGroupDbKey { get => Get<DbKey>("ProductGroupDbKey"); set => Set("ProductGroupDbKey", value); }
	}

	public partial class StockItemPrice
	{
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public decimal Price { get => Get<decimal>("Price"); set => Set("Price", value); }
		public bool UseStandard { get => Get<bool>("UseStandard"); set => Set("UseStandard", value); }
		public void Dispose() { }
	}

	public partial class StockItemNominalCode
	{
		public Sage.Accounting.NominalLedger.NominalCode NominalCode { get => GetRef<Sage.Accounting.NominalLedger.NominalCode>(TableOf(typeof(Sage.Accounting.NominalLedger.NominalCode)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.NominalLedger.NominalCode)) + "ID", value); }
		public Sage.Accounting.Stock.NominalUsageTypeEnum NominalUsageType { get => Get<Sage.Accounting.Stock.NominalUsageTypeEnum>("NominalUsageType"); set => Set("NominalUsageType", value); }
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public Sage.Accounting.Stock.StockItem Item { get => GetRef<Sage.Accounting.Stock.StockItem>("ItemID"); set => SetRef("ItemID", value); }
	}

	public partial class Warehouses
	{
	}

	public partial class Warehouse
	{
		public string Name { get => Get<string>("Name"); set => Set("Name", value); }
		public string Description { get => Get<string>("Description"); set => Set("Description", value); }
		public bool UseForSalesTrading { get => Get<bool>("UseForSalesTrading"); set => Set("UseForSalesTrading", value); }
		public string PostalName { get => Get<string>("PostalName"); set => Set("PostalName", value); }
		public string AddressLine1 { get => Get<string>("AddressLine1"); set => Set("AddressLine1", value); }
		public string AddressLine2 { get => Get<string>("AddressLine2"); set => Set("AddressLine2", value); }
		public string AddressLine3 { get => Get<string>("AddressLine3"); set => Set("AddressLine3", value); }
		public string AddressLine4 { get => Get<string>("AddressLine4"); set => Set("AddressLine4", value); }
		public string PostCode { get => Get<string>("PostCode"); set => Set("PostCode", value); }
		public string City { get => Get<string>("City"); set => Set("City", value); }
		public string County { get => Get<string>("County"); set => Set("County", value); }
		public string Country { get => Get<string>("Country"); set => Set("Country", value); }
		public string Contact { get => Get<string>("Contact"); set => Set("Contact", value); }
		public string TelephoneNo { get => Get<string>("TelephoneNo"); set => Set("TelephoneNo", value); }
		public string FaxNo { get => Get<string>("FaxNo"); set => Set("FaxNo", value); }
		public string EmailAddress { get => Get<string>("EmailAddress"); set => Set("EmailAddress", value); }
		public string WebAddress { get => Get<string>("WebAddress"); set => Set("WebAddress", value); }
		public Sage.Accounting.SystemManager.CountryCode CountryCode { get => GetRef<Sage.Accounting.SystemManager.CountryCode>(TableOf(typeof(Sage.Accounting.SystemManager.CountryCode)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.SystemManager.CountryCode)) + "ID", value); }
	}

	public partial class WarehouseItem
	{
		public Sage.Accounting.Stock.Warehouse Warehouse { get => GetRef<Sage.Accounting.Stock.Warehouse>(TableOf(typeof(Sage.Accounting.Stock.Warehouse)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.Stock.Warehouse)) + "ID", value); }
		public Sage.Accounting.Details.Holding Holding { get => Owned<Sage.Accounting.Details.Holding>("Holding"); set => SetOwned("Holding", value); }
		public decimal QuantityOnPOPOrder { get => Get<decimal>("QuantityOnPOPOrder"); set => Set("QuantityOnPOPOrder", value); }
		public decimal MinimumLevel { get => Get<decimal>("MinimumLevel"); set => Set("MinimumLevel", value); }
		public decimal MaximumLevel { get => Get<decimal>("MaximumLevel"); set => Set("MaximumLevel", value); }
		public decimal ReorderLevel { get => Get<decimal>("ReorderLevel"); set => Set("ReorderLevel", value); }
		public Sage.Accounting.Stock.BinItems Bins => Children<Sage.Accounting.Stock.BinItems>();
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
	}

	public partial class BinItem
	{
		public string BinName { get => Get<string>("BinName"); set => Set("BinName", value); }
		public Sage.Accounting.Details.Holding Holding { get => Owned<Sage.Accounting.Details.Holding>("Holding"); set => SetOwned("Holding", value); }
		public long? AllocationPriority { get => Get<long?>("AllocationPriority"); set => Set("AllocationPriority", value); }
		public string AllocationPriorityText { get => Get<string>("AllocationPriorityText"); set => Set("AllocationPriorityText", value); }
		public System.Collections.Generic.List<Sage.Accounting.Stock.TraceableBinItem> TraceableBinItems { get; set; }
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
	}

	public partial class TraceableBinItem
	{
		public Sage.Accounting.Details.TraceableItemObject TraceableItem { get => Owned<Sage.Accounting.Details.TraceableItemObject>("TraceableItem"); set => SetOwned("TraceableItem", value); }
		public decimal AllocatedQuantity { get => Get<decimal>("AllocatedQuantity"); set => Set("AllocatedQuantity", value); }
		public decimal GoodsOutQuantity { get => Get<decimal>("GoodsOutQuantity"); set => Set("GoodsOutQuantity", value); }
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
	}

	public partial class STKTraceItemBatchAttribute
	{
		public string Title { get => Get<string>("Title"); set => Set("Title", value); }
		public string Value { get => Get<string>("Value"); set => Set("Value", value); }
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public void Populate(object arg0) { }
		public Sage.Accounting.Details.TraceableItemObject TraceableItem { get => Owned<Sage.Accounting.Details.TraceableItemObject>("TraceableItem"); set => SetOwned("TraceableItem", value); }
	}

	public partial class StockItemSearchCatVal
	{
		public Sage.Accounting.Stock.SearchCategory SearchCategory { get => GetRef<Sage.Accounting.Stock.SearchCategory>(TableOf(typeof(Sage.Accounting.Stock.SearchCategory)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.Stock.SearchCategory)) + "ID", value); }
		public string ValueName { get => Get<string>("ValueName"); set => Set("ValueName", value); }
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public Sage.Accounting.Stock.SearchValue SearchValue { get => GetRef<Sage.Accounting.Stock.SearchValue>(TableOf(typeof(Sage.Accounting.Stock.SearchValue)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.Stock.SearchValue)) + "ID", value); }
	}

	public partial class StockItemUnit
	{
		public string UnitName { get => Get<string>("UnitName"); set => Set("UnitName", value); }
		public decimal MultipleOfStockUnit { get => Get<decimal>("MultipleOfStockUnit"); set => Set("MultipleOfStockUnit", value); }
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
	}

	public partial class StockItemPrices
	{
	}

	public partial class StockItemSupplier
	{
		public Sage.Accounting.PurchaseLedger.Supplier Supplier { get => GetRef<Sage.Accounting.PurchaseLedger.Supplier>("SupplierDbKey"); set => SetRef("SupplierDbKey", value); }
		public DateTime DateListPriceChanged { get => Get<DateTime>("DateListPriceChanged"); set => Set("DateListPriceChanged", value); }
		public short LeadTime { get => Get<short>("LeadTime"); set => Set("LeadTime", value); }
		public Sage.Accounting.Stock.LeadTimeUnitEnum LeadTimeUnit { get => Get<Sage.Accounting.Stock.LeadTimeUnitEnum>("LeadTimeUnit"); set => Set("LeadTimeUnit", value); }
		public decimal ListPrice { get => Get<decimal>("ListPrice"); set => Set("ListPrice", value); }
		public DateTime ListPriceExpiryDate { get => Get<DateTime>("ListPriceExpiryDate"); set => Set("ListPriceExpiryDate", value); }
		public decimal MinimumOrderQuantity { get => Get<decimal>("MinimumOrderQuantity"); set => Set("MinimumOrderQuantity", value); }
		public bool Preferred { get => Get<bool>("Preferred"); set => Set("Preferred", value); }
		public Sage.Accounting.Stock.SupplierPricingSourceEnum PricingSource { get => Get<Sage.Accounting.Stock.SupplierPricingSourceEnum>("PricingSource"); set => Set("PricingSource", value); }
		public string SupplierStockCode { get => Get<string>("SupplierStockCode"); set => Set("SupplierStockCode", value); }
		public decimal UsualOrderQuantity { get => Get<decimal>("UsualOrderQuantity"); set => Set("UsualOrderQuantity", value); }
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
	}

	public partial class TraceableAdjustment
	{
		public Sage.Accounting.Stock.StockItem StockItem { get; set; }
		public Sage.Accounting.Stock.TraceableTypeEnum TraceableType { get; set; }
		public void Confirm() { }
		public void DiscardAllChanges() { }
		public Sage.Accounting.Stock.TraceableAdjustmentItems AdjustmentItems { get; set; }
		public void Populate() { }
		public Sage.Accounting.Stock.TraceableTransTypeEnum TraceableTransType { get; set; }
		public bool CanAutoGenerate { get; set; }
		public decimal TraceableItemsTotalQuantity { get; set; }
		public decimal ActivityQuantity { get; set; }
	}

	public partial class StockItems
	{
		public void Dispose() { }
	}

	public partial class LocationMovementTransfer
	{
		public DateTime TransferDate { get => Get<DateTime>("TransferDate"); set => Set("TransferDate", value); }
		public string Reference { get => Get<string>("Reference"); set => Set("Reference", value); }
		public string SecondReference { get => Get<string>("SecondReference"); set => Set("SecondReference", value); }
		public Sage.Accounting.Stock.StockItem StockItem { get => GetRef<Sage.Accounting.Stock.StockItem>(TableOf(typeof(Sage.Accounting.Stock.StockItem)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.Stock.StockItem)) + "ID", value); }
		public Sage.Accounting.Stock.BinItem LocationFrom { get => GetRef<Sage.Accounting.Stock.BinItem>("LocationFromID"); set => SetRef("LocationFromID", value); }
		public Sage.Accounting.Stock.BinItem LocationTo { get => GetRef<Sage.Accounting.Stock.BinItem>("LocationToID"); set => SetRef("LocationToID", value); }
		public decimal TransferQuantity { get => Get<decimal>("TransferQuantity"); set => Set("TransferQuantity", value); }
		public string Memo { get => Get<string>("Memo"); set => Set("Memo", value); }
		public void ValidateAnalysisCodes() { }
		public string AnalysisCode1 { get => Get<string>("AnalysisCode1"); set => Set("AnalysisCode1", value); }
		public string AnalysisCode2 { get => Get<string>("AnalysisCode2"); set => Set("AnalysisCode2", value); }
		public string AnalysisCode3 { get => Get<string>("AnalysisCode3"); set => Set("AnalysisCode3", value); }
		public Sage.Accounting.Stock.TraceableAdjustment TraceableAdjustment { get; set; }
		public void DiscardChanges() { }
		public void Dispose() { }
	}

	public partial class StockTransferOutMovementActivity
	{
		public long HistoryEntryID { get => Get<long>("HistoryEntryID"); set => Set("HistoryEntryID", value); }
	}

	public partial class StockMovementActivity
	{
		public bool GenerateNominalPostings { get => Get<bool>("GenerateNominalPostings"); set => Set("GenerateNominalPostings", value); }
	}

	public partial class StockNominalAnalysisItem
	{
		public Sage.Accounting.NominalLedger.NominalCode NominalCode { get => GetRef<Sage.Accounting.NominalLedger.NominalCode>(TableOf(typeof(Sage.Accounting.NominalLedger.NominalCode)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.NominalLedger.NominalCode)) + "ID", value); }
	}

	public partial class Units
	{
	}

	public partial class StockItemSuppliers
	{
	}

	public partial class ProductGroups
	{
	}

	public partial class ProductGroup
	{
		public string Code { get => Get<string>("Code"); set => Set("Code", value); }
		public string Description { get => Get<string>("Description"); set => Set("Description", value); }
		public Sage.Accounting.Stock.StockItemTypeEnum StockItemType { get => Get<Sage.Accounting.Stock.StockItemTypeEnum>("StockItemType"); set => Set("StockItemType", value); }
	}

	public partial class TraceableAdjustmentItem
	{
		public string IdentificationNo { get => Get<string>("IdentificationNo"); set => Set("IdentificationNo", value); }
		public Sage.Accounting.Stock.TraceableAdjustment TraceableAdjustment { get; set; }
		public decimal Quantity { get => Get<decimal>("Quantity"); set => Set("Quantity", value); }
		public void AddGoodsInItem(object arg0, object arg1, object arg2) { }
		public bool IsSelected { get => Get<bool>("IsSelected"); set => Set("IsSelected", value); }
		public decimal AvailableQuantity { get => Get<decimal>("AvailableQuantity"); set => Set("AvailableQuantity", value); }
		public decimal QuantityReserved { get => Get<decimal>("QuantityReserved"); set => Set("QuantityReserved", value); }
		public long InstanceID { get => Get<long>("InstanceID"); set => Set("InstanceID", value); }
		public Sage.Accounting.Details.TraceableItemObject TraceableItemObject { get => Owned<Sage.Accounting.Details.TraceableItemObject>("TraceableItemObject"); set => SetOwned("TraceableItemObject", value); }
		public Sage.Accounting.Stock.TraceableTypeEnum TraceableType { get => Get<Sage.Accounting.Stock.TraceableTypeEnum>("TraceableType"); set => Set("TraceableType", value); }
		public bool Selectable { get => Get<bool>("Selectable"); set => Set("Selectable", value); }
		public Sage.Accounting.Details.TraceableItemObject TraceableItem { get => Owned<Sage.Accounting.Details.TraceableItemObject>("TraceableItem"); set => SetOwned("TraceableItem", value); }
		public DateTime UseByDate { get => Get<DateTime>("UseByDate"); set => Set("UseByDate", value); }
		public DateTime SellByDate { get => Get<DateTime>("SellByDate"); set => Set("SellByDate", value); }
		public string AdditionalReference { get => Get<string>("AdditionalReference"); set => Set("AdditionalReference", value); }
		public Sage.Accounting.Common.SerialNoAllocatedToWhoEnum AllocatedToWho { get => Get<Sage.Accounting.Common.SerialNoAllocatedToWhoEnum>("AllocatedToWho"); set => Set("AllocatedToWho", value); }
		public decimal AllocatedQuantity { get => Get<decimal>("AllocatedQuantity"); set => Set("AllocatedQuantity", value); }
		public Sage.Accounting.Stock.StockItem StockItem { get => GetRef<Sage.Accounting.Stock.StockItem>(TableOf(typeof(Sage.Accounting.Stock.StockItem)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.Stock.StockItem)) + "ID", value); }
		public decimal BinFreeStockAvailable { get => Get<decimal>("BinFreeStockAvailable"); set => Set("BinFreeStockAvailable", value); }
	}

	public partial class SearchCategory
	{
		public string Name { get => Get<string>("Name"); set => Set("Name", value); }
	}

	public partial class CandidateProductGroupSearchCategory
	{
		public Sage.Accounting.Stock.SearchCategory SearchCategory { get => GetRef<Sage.Accounting.Stock.SearchCategory>(TableOf(typeof(Sage.Accounting.Stock.SearchCategory)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.Stock.SearchCategory)) + "ID", value); }
	}

	public partial class SearchValue
	{
		public string Name { get => Get<string>("Name"); set => Set("Name", value); }
		public Sage.Accounting.Stock.SearchCategory SearchCategory { get => GetRef<Sage.Accounting.Stock.SearchCategory>(TableOf(typeof(Sage.Accounting.Stock.SearchCategory)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.Stock.SearchCategory)) + "ID", value); }
	}

	public partial class CandidateProductGroupSearchValue
	{
		public string SearchValueName { get => Get<string>("SearchValueName"); set => Set("SearchValueName", value); }
		public bool Selected { get => Get<bool>("Selected"); set => Set("Selected", value); }
	}

	public partial class SearchValues
	{
	}

	public partial class STKTraceItemBatchAttributeCoordinator
	{
		public Sage.Accounting.Stock.STKTraceItemBatchAttributes STKTraceItemBatchAttributes { get; set; }
		public Sage.Accounting.Stock.ProductGroup ProductGroup { get; set; }
	}

	public partial class ProductGroupBatchAttribute
	{
		public string Title { get; set; }
	}

	public partial class SearchCategories
	{
	}

	public partial class TraceableItem
	{
		public decimal GoodsInQuantity { get => Get<decimal>("GoodsInQuantity"); set => Set("GoodsInQuantity", value); }
		public decimal GoodsOutQuantity { get => Get<decimal>("GoodsOutQuantity"); set => Set("GoodsOutQuantity", value); }
		public decimal QuantityReserved { get => Get<decimal>("QuantityReserved"); set => Set("QuantityReserved", value); }
		public decimal AllocatedQuantity { get => Get<decimal>("AllocatedQuantity"); set => Set("AllocatedQuantity", value); }
	}

	public partial class StockItemUnitViews
	{
	}

	public partial interface ITraceableItems : System.Collections.IEnumerable
	{
		Sage.Accounting.Stock.TraceableAdjustment Adjustment { get; }
	}

}

namespace Sage.Accounting.Stock
{
	public partial class TraceableItem
	{
		public string IdentificationNo { get; set; }
		public Sage.Accounting.Stock.TraceableTypeEnum TraceableType { get; set; }
		public Sage.Accounting.Stock.STKTraceItemBatchAttributes STKTraceItemBatchAttributes => Children<Sage.Accounting.Stock.STKTraceItemBatchAttributes>();
	}

	public partial class Warehouse
	{
		public byte[] OpLock { get; set; }
	}

	public partial class SearchCategory
	{
		public byte[] OpLock { get; set; }
	}

	public partial class SearchValue
	{
		public byte[] OpLock { get; set; }
	}

	public partial class TraceableBinItem
	{
		public string WarehouseName { get; set; }
		public string BinName { get; set; }
	}

	public partial class BinItem
	{
		public Sage.Accounting.Stock.StockItem Item { get => GetRef<Sage.Accounting.Stock.StockItem>("ItemID"); set => SetRef("ItemID", value); }
	}

	public partial class ProductGroup
	{
		public bool DoItemsUseUnits { get => Get<bool>("DoItemsUseUnits"); set => Set("DoItemsUseUnits", value); }
		public Sage.Accounting.Stock.CandidateProductGroupSearchCategories CandidateSearchCategories => Children<Sage.Accounting.Stock.CandidateProductGroupSearchCategories>();
		public bool SellQuantsUseMultUnits { get => Get<bool>("SellQuantsUseMultUnits"); set => Set("SellQuantsUseMultUnits", value); }
		public bool SellPricesUseMultUnits { get => Get<bool>("SellPricesUseMultUnits"); set => Set("SellPricesUseMultUnits", value); }
		public System.Collections.Generic.List<Sage.Accounting.Stock.ProductGroupBatchAttribute> ProductGroupBatchAttributes { get; set; }
	}

	public partial class StockItem
	{
		public Sage.Accounting.Details.StockLedger StockLedger { get => Owned<Sage.Accounting.Details.StockLedger>("StockLedger"); set => SetOwned("StockLedger", value); }
		public bool RecordNosOnGoodsReceived { get => Get<bool>("RecordNosOnGoodsReceived"); set => Set("RecordNosOnGoodsReceived", value); }
		public Sage.Accounting.Stock.AutoGenerateOptionTypeEnum AutoGenerateOptionType { get => Get<Sage.Accounting.Stock.AutoGenerateOptionTypeEnum>("AutoGenerateOptionType"); set => Set("AutoGenerateOptionType", value); }
		public long AutoGenerateNextNumber { get => Get<long>("AutoGenerateNextNumber"); set => Set("AutoGenerateNextNumber", value); }
	}

}

namespace Sage.Accounting.Stock
{
	public partial class ProductGroup
	{
		public bool CanItemLevelsGoNegative { get; set; }
	}

	public partial class Warehouses
	{
	}

	public partial class StockItemUnit
	{
	}

}

namespace Sage.Accounting.Stock
{
	public partial class TraceableAdjustmentItems
	{
	}

}

namespace Sage.Accounting.Stock
{
	public partial class TraceableAdjustmentItems
	{
		public Sage.Accounting.Stock.TraceableAdjustment Adjustment { get; set; }
	}

}

namespace Sage.Accounting.Stock
{
	public partial class TraceableAdjustmentItems
	{
	}

}

namespace Sage.Accounting.Stock
{
	public partial class StockLedgerFactory
	{
		public Sage.Accounting.Details.StockLedger Fetch() { return PersistentObject.Single<Sage.Accounting.Details.StockLedger>(); }
	}

}

namespace Sage.Accounting.Stock
{
	public partial class StockLedgerFactory
	{
	}

}

namespace Sage.Accounting.Stock
{
	public partial class StockLedgerFactory
	{
	}

}

namespace Sage.Accounting.Stock
{
	public partial class StockSetting
	{
		public bool UseMultipleLocations { get => Get<bool>("UseMultipleLocations"); set => Set("UseMultipleLocations", value); }
	}

}
