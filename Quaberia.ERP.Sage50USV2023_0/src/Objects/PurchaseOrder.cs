/*
 * Holds a purchase order: customer, main address, good-through and discount dates, closed and
 * drop-ship flags, and its lines. The constructor creates the lines empty while MainAddress stays
 * null.
 */
using System;

namespace Quaberia.ERP.Sage50USV2023_0.Objects {
	[Serializable()]
	public class PurchaseOrder : PurchaseTransaction {
		// Properties
		public string CustomerReference { get; set; } 
		public NameAndAddress MainAddress { get; set; } 
		public DateTime? GoodThroughDate { get; set; } 
		public bool? IsClosed { get; set; } 
		public bool? IsDropShip { get; set; } 
		public DateTime? DiscountDate { get; set; } 
		public BaseObjectList<PurchaseOrderLine> PurchaseOrderLines { get; set; } 

		public PurchaseOrder() : base() {
			/* PurchaseOrderLines */ PurchaseOrderLines = new BaseObjectList<PurchaseOrderLine>();
		} 

		// Members
		public override bool HasErrors {
			get {
				// Checks the base, then the main address, then the lines, and stops at the first
				// error. A null address or a null list is skipped.
				bool hasErrors = base.HasErrors;

				if (!hasErrors && MainAddress != null)
				    hasErrors = MainAddress.HasErrors;

				if (!hasErrors && PurchaseOrderLines != null)
				    hasErrors = PurchaseOrderLines.HasErrors();

				return hasErrors;
			}
		}

		/// <summary>
		/// Null dates hash as DateTime.MinValue.
		/// </summary>
		public override int GetHashCode() {
			// The customer reference, address and line list each add 0 when null. A null flag adds
			// 0, the same as false.
			return base.GetHashCode() + (CustomerReference == null ? 0 : CustomerReference.GetHashCode()) + (MainAddress == null ? 0 : MainAddress.GetHashCode()) + (GoodThroughDate == null ? DateTime.MinValue : ((DateTime)GoodThroughDate)).GetHashCode() + (IsClosed == null ? 0 : ((bool)IsClosed).GetHashCode()) + (IsDropShip == null ? 0 : ((bool)IsDropShip).GetHashCode()) + (DiscountDate == null ? DateTime.MinValue : ((DateTime)DiscountDate)).GetHashCode() + (PurchaseOrderLines == null ? 0 : PurchaseOrderLines.GetHashCode());
		} // GetHashCode

	} // PurchaseOrder
} // namespace Quaberia.ERP.Sage50USV2023_0.Objects
