/*
 * Payment terms: an early-payment discount percentage, its day count and the net days.
 */
namespace Quaberia.ERP.Sage50CAV2024_1.Model
{
    public class Terms
    {
        public double? DiscountPercentage { get; set; }

        public int? DiscountDays { get; set; }

        public int? NetDays { get; set; }
    }
}
