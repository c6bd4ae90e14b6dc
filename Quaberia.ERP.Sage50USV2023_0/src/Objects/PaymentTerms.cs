/*
 * Holds payment terms: interest flag, credit limit, discount days, due days, discount percent,
 * standard-terms flag, time frame and discount use, all of them nullable.
 */
using System;

namespace Quaberia.ERP.Sage50USV2023_0.Objects {
	[Serializable()]
	public class PaymentTerms : BaseObject {
		// Properties
		public bool? ChargeInterest { get; set; } 
		public decimal? CreditLimit { get; set; } 
		public int? DiscountDays { get; set; } 
		public decimal? DiscountPercent { get; set; } 
		public int? DueDays { get; set; } 
		public bool? IsStandardTerms { get; set; } 
		public PaymentTimeFrameEnum? PaymentTimeFrame { get; set; } 
		public bool? UseDiscounts { get; set; } 

		// Members
		public override int GetHashCode() {
			// Every null field adds 0, so a null flag hashes like false and a null DueDays like 0
			// days. A DueDays of 30 adds 30, since an int hashes to itself.
			return base.GetHashCode() + (ChargeInterest == null ? 0 : ((bool)ChargeInterest).GetHashCode()) + (CreditLimit == null ? 0 : ((decimal)CreditLimit).GetHashCode()) + (DiscountDays == null ? 0 : ((int)DiscountDays).GetHashCode()) + (DiscountPercent == null ? 0 : ((decimal)DiscountPercent).GetHashCode()) + (DueDays == null ? 0 : ((int)DueDays).GetHashCode()) + (IsStandardTerms == null ? 0 : ((bool)IsStandardTerms).GetHashCode()) + (PaymentTimeFrame == null ? 0 : ((PaymentTimeFrameEnum)PaymentTimeFrame).GetHashCode()) + (UseDiscounts == null ? 0 : ((bool)UseDiscounts).GetHashCode());
		} // GetHashCode

	} // PaymentTerms
} // namespace Quaberia.ERP.Sage50USV2023_0.Objects
