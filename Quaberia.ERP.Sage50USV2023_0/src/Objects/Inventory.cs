/*
 * Holds one inventory item: identifiers, descriptions, prices, quantities, account references,
 * costing data, custom fields and price levels. The ShouldSerialize methods let XmlSerializer
 * leave optional fields out while they are null. HasErrors combines the base check with the custom
 * fields. GetHashCode folds in most of the properties but not all of them.
 */
using System;

namespace Quaberia.ERP.Sage50USV2023_0.Objects {
	[Serializable()]
	public class Inventory : BaseObject {
		// Properties
		public string Id { get; set; } 
		public int? RecordNumber { get; set; } 
		public string PartNumber { get; set; } 
		public InventoryTypeEnum Type { get; set; } 
		public string Description { get; set; } 
		public string Category { get; set; } 
		public string Note { get; set; } 
		public bool? IsInactive { get; set; } 
		public bool? IsTaxable { get; set; } 
		public int? SalesTaxType { get; set; } 
		public decimal? SalePrice { get; set; } 
		public decimal? QtyAvailable { get; set; } 
		public decimal? QtyOnHand { get; set; } 
		public BaseObjectList<CustomField> CustomFields { get; set; } 
		public string DescriptionForSales { get; set; } 
		public string DescriptionForPurchases { get; set; } 
		public string BuyerReference { get; set; } 
		public string COGSAccountReference { get; set; } 
		public string Location { get; set; } 
		public string StockingUnitOfMeasure { get; set; } 
		public string SalaryAccountReference { get; set; } 
		public string SalesAccountReference { get; set; } 
		public bool? SubjectToCommission { get; set; } 
		public string UPC { get; set; } 
		public string VendorReference { get; set; } 
		public decimal? Weight { get; set; } 
		public InventoryCostingMethodEnum? CostingMethod { get; set; } 
		public decimal? LastUnitCost { get; set; } 
		public string InventoryAccountReference { get; set; } 
		public decimal? MinimumStock { get; set; } 
		public decimal? ReorderQuantity { get; set; } 
		public string MasterItemID { get; set; } 
		public DateTime? LastSavedAt { get; set; } 
		/// <summary>
		/// Left null by the constructor, so it must be assigned before levels can be added. It
		/// takes no part in HasErrors or GetHashCode.
		/// </summary>
		public BaseObjectList<PriceLevel> PriceLevels { get; set; } 

		/// <summary>
		/// CustomFields starts empty, so custom fields can be added straight away.
		/// </summary>
		public Inventory() : base() {
			/* CustomFields */ CustomFields = new BaseObjectList<CustomField>();
		} 

		//Serialization
		public bool ShouldSerializeRecordNumber() { return RecordNumber == null? false : true; }
		/// <summary>
		/// Each method here returns true only while its property is non-null. XmlSerializer checks
		/// this before writing the matching member.
		/// </summary>
		public bool ShouldSerializeDescriptionForPurchases() { return DescriptionForPurchases != null; }
		public bool ShouldSerializeBuyerReference() { return BuyerReference != null; }
		public bool ShouldSerializeCOGSAccountReference() { return COGSAccountReference != null; }
		public bool ShouldSerializeLocation() { return Location != null; }
		public bool ShouldSerializeSalaryAccountReference() { return SalaryAccountReference != null; }
		public bool ShouldSerializeSalesAccountReference() { return SalesAccountReference != null; }
		public bool ShouldSerializeSubjectToCommission() { return SubjectToCommission == null? false : true; }
		public bool ShouldSerializeUPC() { return UPC != null; }
		public bool ShouldSerializeVendorReference() { return VendorReference != null; }
		public bool ShouldSerializeWeight() { return Weight == null? false : true; }
		public bool ShouldSerializeCostingMethod() { return CostingMethod == null? false : true; }
		public bool ShouldSerializeInventoryAccountReference() { return InventoryAccountReference != null; }
		public bool ShouldSerializeMinimumStock() { return MinimumStock == null? false : true; }
		public bool ShouldSerializeReorderQuantity() { return ReorderQuantity == null? false : true; }
		public bool ShouldSerializeMasterItemID() { return MasterItemID != null; }

		// Members
		public override bool HasErrors {
			get {
				// Only the custom fields are checked beyond the base, and a null list counts as
				// free of errors.
				return base.HasErrors || (CustomFields != null && CustomFields.HasErrors());
			}
		}

		public override int GetHashCode() {
			// Leaves out RecordNumber, SalePrice, QtyAvailable, QtyOnHand, StockingUnitOfMeasure,
			// LastUnitCost, LastSavedAt and PriceLevels, so items that differ only in these hash
			// alike. Null text hashes as the empty string, and null numbers, flags and
			// CostingMethod add 0. Type is not nullable and is hashed directly. Because the terms
			// are added, swapping the texts of Note and Category leaves the sum unchanged.
			return base.GetHashCode() + (Id == null? string.Empty : Id).GetHashCode() + (PartNumber == null? string.Empty : PartNumber).GetHashCode() + Type.GetHashCode() + (Description == null? string.Empty : Description).GetHashCode() + (Category == null? string.Empty : Category).GetHashCode() + (Note == null? string.Empty : Note).GetHashCode() + (IsInactive == null ? 0 : ((bool)IsInactive).GetHashCode()) + (IsTaxable == null ? 0 : ((bool)IsTaxable).GetHashCode()) + (SalesTaxType == null ? 0 : ((int)SalesTaxType).GetHashCode()) + (CustomFields == null ? 0 : CustomFields.GetHashCode()) + (DescriptionForSales == null? string.Empty : DescriptionForSales).GetHashCode() + (DescriptionForPurchases == null? string.Empty : DescriptionForPurchases).GetHashCode() + (BuyerReference == null? string.Empty : BuyerReference).GetHashCode() + (COGSAccountReference == null? string.Empty : COGSAccountReference).GetHashCode() + (Location == null? string.Empty : Location).GetHashCode() + (SalaryAccountReference == null? string.Empty : SalaryAccountReference).GetHashCode() + (SalesAccountReference == null? string.Empty : SalesAccountReference).GetHashCode() + (SubjectToCommission == null ? 0 : ((bool)SubjectToCommission).GetHashCode()) + (UPC == null? string.Empty : UPC).GetHashCode() + (VendorReference == null? string.Empty : VendorReference).GetHashCode() + (Weight == null ? 0 : ((decimal)Weight).GetHashCode()) + (CostingMethod == null ? 0 : ((InventoryCostingMethodEnum)CostingMethod).GetHashCode()) + (InventoryAccountReference == null? string.Empty : InventoryAccountReference).GetHashCode() + (MinimumStock == null ? 0 : ((decimal)MinimumStock).GetHashCode()) + (ReorderQuantity == null ? 0 : ((decimal)ReorderQuantity).GetHashCode()) + (MasterItemID == null? string.Empty : MasterItemID).GetHashCode();
		} // GetHashCode

	} // Inventory
} // namespace Quaberia.ERP.Sage50USV2023_0.Objects
