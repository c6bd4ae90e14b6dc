namespace Quaberia.ERP.Sage50CAV2024_1.Model
{
    public class Vendor : Trader
    {
    }
}
