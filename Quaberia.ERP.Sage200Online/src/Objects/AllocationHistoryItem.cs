/*
 * Plain data holder for one allocation history entry, with entry type, dates, allocated value,
 * exchange rate and gain or loss, and a nominal-update flag; every value is nullable, so absent
 * fields stay null.
 */
using System;

using Newtonsoft.Json;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class AllocationHistoryItem : BaseSage200Object
    {
        public string trading_revaluation_allocation_entry_type { get; set; }
        public DateTime? entry_date { get; set; }
        public decimal? allocation_value { get; set; }
        public bool? nominal_updated { get; set; }
        public decimal? exchange_rate { get; set; }
        public decimal? exchange_gain_loss { get; set; }
        public DateTime? date_time_updated { get; set; }
    }
}
