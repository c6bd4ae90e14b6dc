/*
 * Groups the price levels of one inventory item, identified by reference and part number. The
 * level list starts empty.
 */
using System;

namespace Quaberia.ERP.Sage50USV2023_0.Objects {
	[Serializable()]
	public class Prices : BaseObject {
		// Properties
		public string InventoryItemReference { get; set; } 
		public string PartNumber { get; set; } 
		public BaseObjectList<PriceLevel> PriceLevels { get; set; } 

		public Prices() : base() {
			/* PriceLevels */ PriceLevels = new BaseObjectList<PriceLevel>();
		} 

		// Members
		public override bool HasErrors {
			get {
				// Errors reported by the level list mark the whole set. The levels are checked
				// only when the base reports none.
				return base.HasErrors || (PriceLevels != null && PriceLevels.HasErrors());
			}
		}

		public override int GetHashCode() {
			return base.GetHashCode() + (InventoryItemReference == null? string.Empty : InventoryItemReference).GetHashCode() + (PartNumber == null? string.Empty : PartNumber).GetHashCode() + (PriceLevels == null ? 0 : PriceLevels.GetHashCode());
		} // GetHashCode

	} // Prices
} // namespace Quaberia.ERP.Sage50USV2023_0.Objects
