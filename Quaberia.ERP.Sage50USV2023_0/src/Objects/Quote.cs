/*
 * Holds a quote with a customer, a drop-ship flag, a good-through date and quote lines.
 */
using System;

namespace Quaberia.ERP.Sage50USV2023_0.Objects {
	[Serializable()]
	public class Quote : SalesTransaction {
		// Properties
		public Customer Customer { get; set; } 
		public bool? IsDropShip { get; set; } 
		public DateTime? GoodThroughDate { get; set; } 
		public BaseObjectList<QuoteLine> QuoteLines { get; set; } 

		public Quote() : base() {
			// Customer and QuoteLines both start as new empty objects. Customer is neither checked
			// by HasErrors nor hashed.
			this.Customer = new Customer();
			/* QuoteLines */ QuoteLines = new BaseObjectList<QuoteLine>();
		} 

		// Members
		public override bool HasErrors {
			get {
				return base.HasErrors || (QuoteLines != null && QuoteLines.HasErrors());
			}
		}

		public override int GetHashCode() {
			// A null GoodThroughDate hashes as DateTime.MinValue. A null IsDropShip adds 0, just
			// as false does.
			return base.GetHashCode() + (IsDropShip == null ? 0 : ((bool)IsDropShip).GetHashCode()) + (GoodThroughDate == null ? DateTime.MinValue : ((DateTime)GoodThroughDate)).GetHashCode() + (QuoteLines == null ? 0 : QuoteLines.GetHashCode());
		} // GetHashCode

	} // Quote
} // namespace Quaberia.ERP.Sage50USV2023_0.Objects
