/*
 * A purchase order line that adds the quantity received to Line.
 */
using System;

namespace Quaberia.ERP.Sage50USV2023_0.Objects {
	[Serializable()]
	public class PurchaseOrderLine : Line {
		// Properties
		public decimal? QuantityReceived { get; set; } 

		// Members
		public override int GetHashCode() {
			// A null QuantityReceived adds 0 to the Line hash.
			return base.GetHashCode() + (QuantityReceived == null ? 0 : ((decimal)QuantityReceived).GetHashCode());
		} // GetHashCode

	} // PurchaseOrderLine
} // namespace Quaberia.ERP.Sage50USV2023_0.Objects
