/*
 * Abstract base for purchase invoices and orders, adding a vendor reference, a vendor note and a
 * flag for printing that note after the line items.
 */
using System;

namespace Quaberia.ERP.Sage50USV2023_0.Objects {
	[Serializable()]
	public abstract class PurchaseTransaction : BaseTransaction {
		// Properties
		public string VendorReference { get; set; } 
		public bool? PrintVendorNoteAfterLineItems { get; set; } 
		public string VendorNote { get; set; } 

		// Members
		public override int GetHashCode() {
			// Null vendor text hashes as the empty string, and a null print flag adds 0.
			return base.GetHashCode() + (VendorReference == null? string.Empty : VendorReference).GetHashCode() + (PrintVendorNoteAfterLineItems == null ? 0 : ((bool)PrintVendorNoteAfterLineItems).GetHashCode()) + (VendorNote == null? string.Empty : VendorNote).GetHashCode();
		} // GetHashCode

	} // PurchaseTransaction
} // namespace Quaberia.ERP.Sage50USV2023_0.Objects
