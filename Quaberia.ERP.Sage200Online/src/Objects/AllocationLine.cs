/*
 * Pairs a posted transaction id with a value to allocate; the linked transaction object is
 * excluded from JSON.
 */
using Newtonsoft.Json;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class AllocationLine
    {
        public int? posted_tran_id { get; set; }
        public decimal? value_to_allocate { get; set; }
        [JsonIgnore]
        public SalesTransaction posted_tran { get; set; }
    }
}
