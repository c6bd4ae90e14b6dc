/*
 * Holds a party's payment terms: an interest flag, credit limit, discount days and percent, due
 * days, a standard-terms flag, the payment time frame and a use-discounts flag. Company creates
 * one for each instance in its constructor. The hash sums all eight fields onto the base hash,
 * turning null flags into false, null numbers into 0 and a null time frame into the enum member
 * numbered 0.
 */
using System;
using Sage.Peachtree.API;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable]
    public class PaymentTerms : BaseObject
    {
        #region Properties
        public bool? ChargeInterest { get; set; }
        public decimal? CreditLimit { get; set; }
        public int? DiscountDays { get; set; }
        public decimal? DiscountPercent { get; set; }
        public int? DueDays { get; set; }
        public bool? IsStandardTerms { get; set; }
        public PaymentTimeFrameEnum? PaymentTimeFrame { get; set; }
        public bool? UseDiscounts { get; set; }
        #endregion

        public override int GetHashCode()
        {
            return base.GetHashCode() +
                (this.ChargeInterest ?? false).GetHashCode() +
                (this.CreditLimit ?? 0).GetHashCode() +
                (this.DiscountDays ?? 0).GetHashCode() +
                (this.DiscountPercent ?? 0).GetHashCode() +
                (this.DueDays ?? 0).GetHashCode() +
                (this.IsStandardTerms ?? false).GetHashCode() +
                (this.PaymentTimeFrame ?? 0).GetHashCode() +
                (this.UseDiscounts ?? false).GetHashCode();
        }
    }
}
