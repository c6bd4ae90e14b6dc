/*
 * Charge line on a bank receipt, made of a nominal code, cost centre, department and an optional
 * value.
 */
namespace Quaberia.ERP.Sage200Online.Objects
{
    public class BankCharge
    {
        public string code { get; set; }
        public string cost_centre { get; set; }
        public string department { get; set; }
        public decimal? value { get; set; }
    }
}
