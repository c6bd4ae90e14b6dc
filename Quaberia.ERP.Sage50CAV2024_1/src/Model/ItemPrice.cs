/*
 * One price of an item for a given price list and currency, with its pricing method.
 */
namespace Quaberia.ERP.Sage50CAV2024_1.Model
{
    using Objects;

    public class ItemPrice
    {
        public string PriceList { get; set; }
        public string CurrencyCode { get; set; }
        public PricingMethodEnum? PricingMethod { get; set; }
        public decimal? Price { get; set; }
    }
}
