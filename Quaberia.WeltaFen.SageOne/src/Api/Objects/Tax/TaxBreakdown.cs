/*
 * Pairs a tax rate with a nullable percentage and amount.
 */
namespace WeltaFen.SageOne.Api.Objects.Tax
{
    public class TaxBreakdown
    {
        public TaxRate tax_rate { get; set; }
        public double? percentage { get; set; }
        public double? amount { get; set; }
    }
}
