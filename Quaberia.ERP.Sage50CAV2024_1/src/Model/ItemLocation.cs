/*
 * Stock figures for an item at one location; every figure is nullable, so an unset value stays
 * distinct from zero.
 */
namespace Quaberia.ERP.Sage50CAV2024_1.Model
{
    public class ItemLocation
    {
        public string LocationCode { get; set; }
        public string LocationDescription { get; set; }

        public decimal? QuantityOnHand { get; set; }

        public decimal? ValueOnHand { get; set; }

        public decimal? QuantityOnPurchaseOrder { get; set; }

        public decimal? QuantityOnSalesOrder { get; set; }

        public decimal? MinimumLevel { get; set; }

        public decimal? LastUnitPurchasePrice { get; set; }

        public decimal? LastUnitSellingPrice { get; set; }
    }
}
