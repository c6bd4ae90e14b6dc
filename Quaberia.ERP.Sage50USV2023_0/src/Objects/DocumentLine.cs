/*
 * Base for the credit memo lines and the payment lines, holding an account reference, an amount
 * and a description. Subclasses extend its hash by adding their own fields to it.
 */
using System;

namespace Quaberia.ERP.Sage50USV2023_0.Objects {
	[Serializable()]
	public class DocumentLine : BaseObject {
		// Properties
		public string AccountReference { get; set; } 
		public decimal? Amount { get; set; } 
		public string Description { get; set; } 

		// Members
		public override int GetHashCode() {
			return base.GetHashCode() + (AccountReference == null? string.Empty : AccountReference).GetHashCode() + (Amount == null ? 0 : ((decimal)Amount).GetHashCode()) + (Description == null? string.Empty : Description).GetHashCode();
		} // GetHashCode

	} // DocumentLine
} // namespace Quaberia.ERP.Sage50USV2023_0.Objects
