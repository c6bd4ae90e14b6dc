/*
 * A quote line that adds a sales tax type to Line.
 */
using System;

namespace Quaberia.ERP.Sage50USV2023_0.Objects {
	[Serializable()]
	public class QuoteLine : Line {
		// Properties
		public int? SalesTaxType { get; set; } 

		// Members
		public override int GetHashCode() {
			// A null tax type adds 0, the same as type 0.
			return base.GetHashCode() + (SalesTaxType == null ? 0 : ((int)SalesTaxType).GetHashCode());
		} // GetHashCode

	} // QuoteLine
} // namespace Quaberia.ERP.Sage50USV2023_0.Objects
