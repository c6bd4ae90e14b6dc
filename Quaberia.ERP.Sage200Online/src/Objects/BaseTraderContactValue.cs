/*
 * Shared base for contact values, holding an id, a default flag and an update time; GetInternalId
 * yields the id as text.
 */
using System;
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public abstract class BaseTraderContactValue : BaseSage200Object, IHasId, IHasDateTimeUpdated
    {
        public int? id { get; set; }
        public bool? is_default { get; set; }
        public DateTime? date_time_updated { get; set; }
    }
}
