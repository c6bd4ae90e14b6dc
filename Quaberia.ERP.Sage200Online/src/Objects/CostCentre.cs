/*
 * Cost centre record keyed by id, with code, name and contact fields; as a BaseSage200Object, its
 * GetInternalId returns the id as text.
 */
using System;
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class CostCentre : BaseSage200Object, IHasId, IHasDateTimeUpdated
    {
        public int? id { get; set; }
        public DateTime? date_time_created { get; set; }
        public DateTime? date_time_updated { get; set; }
        public string code { get; set; }
        public string name { get; set; }
        public string contact_name { get; set; }
        public string contact_details { get; set; }
        public string contact_email_address { get; set; }
        /// <summary>
        /// Nullable flag, so null is distinct from false.
        /// </summary>
        public bool? is_to_delete { get; set; }
    }
}
