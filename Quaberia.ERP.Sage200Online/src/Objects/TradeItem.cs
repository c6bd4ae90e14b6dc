/*
 * One trading entry row with account, reference, gross and tax values, and a urn held as a 64-bit
 * nullable number.
 */
namespace Quaberia.ERP.Sage200Online.Objects
{
    public class TradeItem : BaseSage200Object
    {
        public string account_number { get; set; }
        public string account_name { get; set; }
        public string trading_entry_type { get; set; }
        public string reference { get; set; }
        public decimal? gross_value { get; set; }
        public decimal? tax_value { get; set; }
        public long? urn { get; set; }
    }
}
