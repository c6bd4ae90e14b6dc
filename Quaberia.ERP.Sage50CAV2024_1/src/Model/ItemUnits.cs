/*
 * Stocking, selling and buying units of measure for an item, each with an Alt text, plus nullable
 * selling and buying relationship values.
 */
namespace Quaberia.ERP.Sage50CAV2024_1.Model
{
    public class ItemUnits
    {
        public string StockingUnitOfMeasure { get; set; }

        public string StockingUnitOfMeasureAlt { get; set; }

        public string SellingUnitOfMeasure { get; set; }

        public string SellingUnitOfMeasureAlt { get; set; }

        public decimal? SellingRelationship { get; set; }

        public string BuyingUnitOfMeasure { get; set; }

        public string BuyingUnitOfMeasureAlt { get; set; }

        public decimal? BuyingRelationship { get; set; }
    }
}
