/*
 * Plain data holder for one allocation session entry: user, ledger type, urn, date, transaction
 * type, reference, value and allocated value. Each field is a string or nullable, so missing
 * fields stay null.
 */
using System;

using Newtonsoft.Json;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class AllocationSessionItem : BaseSage200Object
    {
        public string user_name { get; set; }
        public string ledger_type { get; set; }
        public int? urn { get; set; }
        public DateTime? allocation_date { get; set; }
        public string trader_transaction_type { get; set; }
        public string reference { get; set; }
        public decimal? value { get; set; }
        public decimal? allocation_value { get; set; }
    }
}
