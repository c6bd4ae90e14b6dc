/*
 * A salutation lookup entry with code, description and a nullable default flag, identified and
 * timestamped through the shared interfaces.
 */
using Quaberia.ERP.Sage200Online.Interfaces;
using System;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class Salutation : IHasId, IHasDateTimeUpdated
    {
        public int? id { get; set; }
        public DateTime? date_time_updated { get; set; }
        public string code { get; set; }
        public string description { get; set; }
        public bool? is_default { get; set; }
    }
}
