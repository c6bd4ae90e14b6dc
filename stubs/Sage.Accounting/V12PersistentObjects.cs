// Stand-in for the Sage 200 SDK (Sage.Accounting): the business objects that only
// Quaberia.WeltaFen.Sage200V12 reads, each a row of its table in the company store.
using System;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting
{
	[Serializable]
	[PersistentObject("NLNominalAccount")]
	public partial class PersistentNominalCode : PersistentObject { }

	[Serializable]
	public partial class PersistentNominalCodes : PersistentObjectCollection<PersistentNominalCode> { }

	[Serializable]
	[PersistentObject("Warehouse")]
	public partial class PersistentWarehouse : PersistentObject { }

	[Serializable]
	public partial class PersistentWarehouses : PersistentObjectCollection<PersistentWarehouse> { }

	[Serializable]
	[PersistentObject("SYSCountryCode")]
	public partial class PersistentCountryCode : PersistentObject { }

	[Serializable]
	[PersistentObject("PLPostedSupplierTran")]
	public partial class PersistentPLPostedSupplierTran : PersistentObject { }

	[Serializable]
	public partial class PersistentPLPostedSupplierTrans : PersistentObjectCollection<PersistentPLPostedSupplierTran> { }

	[Serializable]
	[PersistentObject("PLAllocationHeader")]
	public partial class PersistentPLAllocationHeader : PersistentObject { }

	[Serializable]
	public partial class PersistentPLAllocationHeaders : PersistentObjectCollection<PersistentPLAllocationHeader> { }

	[Serializable]
	[PersistentObject("PLAllocationTran")]
	public partial class PersistentPLAllocationTran : PersistentObject { }

	[Serializable]
	[PersistentObject("SLAllocationHeader")]
	public partial class PersistentSLAllocationHeader : PersistentObject { }

	[Serializable]
	public partial class PersistentSLAllocationHeaders : PersistentObjectCollection<PersistentSLAllocationHeader> { }

	[Serializable]
	[PersistentObject("SLAllocationTran")]
	public partial class PersistentSLAllocationTran : PersistentObject { }

	[Serializable]
	[PersistentObject("PLSupplierLocation")]
	public partial class PersistentPLSupplierLocation : PersistentObject { }

	[Serializable]
	[PersistentObject("CustomerDiscountGroup")]
	public partial class PersistentCustomerDiscountGroup : PersistentObject { }

	[Serializable]
	public partial class PersistentCustomerDiscountGroups : PersistentObjectCollection<PersistentCustomerDiscountGroup> { }

	[Serializable]
	[PersistentObject("CustProdGroupDiscount")]
	public partial class PersistentCustProdGroupDiscount : PersistentObject { }

	[Serializable]
	public partial class PersistentCustProdGroupDiscounts : PersistentObjectCollection<PersistentCustProdGroupDiscount> { }

	[Serializable]
	[PersistentObject("CustStockItemDiscount")]
	public partial class PersistentCustStockItemDiscount : PersistentObject { }

	[Serializable]
	public partial class PersistentCustStockItemDiscounts : PersistentObjectCollection<PersistentCustStockItemDiscount> { }

	[Serializable]
	[PersistentObject("ProductGroupDiscount")]
	public partial class PersistentProductGroupDiscount : PersistentObject { }

	[Serializable]
	[PersistentObject("DiscountType")]
	public partial class PersistentDiscountType : PersistentObject { }

	[Serializable]
	[PersistentObject("StockItemDiscount")]
	public partial class PersistentStockItemDiscount : PersistentObject { }

	[Serializable]
	[PersistentObject("StockItemQtyDiscBreak")]
	public partial class PersistentStockItemQtyDiscBreak : PersistentObject { }

	[Serializable]
	[PersistentObject("StockItemPrice")]
	public partial class PersistentStockItemPrice : PersistentObject { }

	[Serializable]
	[PersistentObject("PriceBand")]
	public partial class PersistentPriceBand : PersistentObject { }

	[Serializable]
	public partial class PersistentPriceBands : PersistentObjectCollection<PersistentPriceBand> { }

	[Serializable]
	[PersistentObject("ProductGroup")]
	public partial class PersistentProductGroup : PersistentObject { }

	[Serializable]
	public partial class PersistentProductGroups : PersistentObjectCollection<PersistentProductGroup> { }

	[Serializable]
	[PersistentObject("StockItem")]
	public partial class PersistentStockItem : PersistentObject { }

	[Serializable]
	[PersistentObject("WarehouseItem")]
	public partial class PersistentWarehouseItem : PersistentObject { }

	[Serializable]
	[PersistentObject("SOPDespatchReceipt")]
	public partial class PersistentSOPDespatchReceipt : PersistentObject { }

	[Serializable]
	public partial class PersistentSOPDespatchReceipts : PersistentObjectCollection<PersistentSOPDespatchReceipt> { }

	[Serializable]
	[PersistentObject("POPOrderReturn")]
	public partial class PersistentPOPOrderReturn : PersistentObject { }

	[Serializable]
	public partial class PersistentPOPOrderReturns : PersistentObjectCollection<PersistentPOPOrderReturn> { }

	[Serializable]
	[PersistentObject("POPDocDelAddress")]
	public partial class PersistentPOPDocDelAddress : PersistentObject { }
}

namespace Sage.Accounting.ProjectCosting
{
	/// <summary>A project entry (the business object over the PCProjectEntry row).</summary>
	[Serializable]
	public partial class PCProjectEntry : Sage.Accounting.PersistentPCProjectEntry { }
}
