namespace Quaberia.ERP.Sage50CAV2024_1.Model
{
    public class Customer : Trader
    {
        public string PriceList { get; set; }
    }
}
