/*
 * Extends TaxBreakdown with a name and nullable net, tax, retail tax, total, goods and services
 * amounts, most of them given again in base currency. It declares its own percentage, which hides
 * the inherited one, so the two are separate properties depending on the static type used.
 */
namespace WeltaFen.SageOne.Api.Objects.Tax
{
    public class DetailedTaxBreakdown : TaxBreakdown
    {
        public string name { get; set; }
        public double? percentage { get; set; }
        public double? net_amount { get; set; }
        public double? tax_amount { get; set; }
        public double? retail_tax_amount { get; set; }
        public double? total_amount { get; set; }
        public double? goods_amount { get; set; }
        public double? services_amount { get; set; }
        public double? base_currency_net_amount { get; set; }
        public double? base_currency_tax_amount { get; set; }
        public double? base_currency_total_amount { get; set; }
        public double? base_currency_goods_amount { get; set; }
        public double? base_currency_services_amount { get; set; }
    }
}
