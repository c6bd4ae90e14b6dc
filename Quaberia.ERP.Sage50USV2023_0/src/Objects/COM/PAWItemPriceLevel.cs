/*
 * Plain data for one item price level; the constructor sets Calculation to "NC" and the rounding
 * fields to zero but leaves Price null.
 */
using Sage.Peachtree.API;

namespace Quaberia.ERP.Sage50USV2023_0.Objects.COM
{
    public class PAWItemPriceLevel
    {
        public decimal? Price { get; set; }
        public string Calculation { get; set; }
        public int? Rounding { get; set; }
        public decimal? RoundingNumber { get; set; }

        public PAWItemPriceLevel()
        {
            this.Calculation = "NC";
            this.Rounding = 0;
            this.RoundingNumber = 0.00M;
        }
    }
}
