/*
 * Nominal code record whose cost centre and department are each given both as a long id and as a
 * code. It implements IHasId and IHasDateTimeUpdated directly, outside BaseSage200Object, so it
 * has no errors list or GetInternalId.
 */
using System;
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class ConsolidatedNominalCode : IHasId, IHasDateTimeUpdated
    {
        public int? id { get; set; }
        public DateTime? date_time_created { get; set; }
        public DateTime? date_time_updated { get; set; }
        public string name { get; set; }
        public string reference { get; set; }
        public long? cost_centre_id { get; set; }
        public string cost_centre_code { get; set; }
        public long? department_id { get; set; }
        public string department_code { get; set; }
        public string nominal_account_type { get; set; }
        public string account_status_type { get; set; }
    }
}
