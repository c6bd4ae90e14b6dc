/*
 * Holds one price level of an item. Price is an auto-property that starts null, while the other
 * three properties wrap private fields whose initializers give every new instance fixed defaults.
 */
namespace Quaberia.ERP.Sage50US.Objects.COM
{
    public class PAWItemPriceLevel
    {
        public decimal? Price { get; set; }
        public string Calculation
        {
            get
            {
                return _Calculation;
            }
            set
            {
                _Calculation = value;
            }
        }
        public int? Rounding
        {
            get
            {
                return _Rounding;
            }
            set
            {
                _Rounding = value;
            }
        }
        public decimal? RoundingNumber
        {
            get
            {
                return _RoundingNumber;
            }
            set
            {
                _RoundingNumber = value;
            }
        }

        /// <summary>
        /// The defaults are the calculation code "NC", rounding 0 and rounding number 0.00; the
        /// empty constructor relies on these initializers alone.
        /// </summary>
        private string _Calculation = "NC";
        private int? _Rounding = 0;
        private decimal? _RoundingNumber = 0.00M;

        public PAWItemPriceLevel()
        { }
    }
}
