/*
 * A warehouse lookup entry with its name, identified and timestamped through the shared
 * interfaces.
 */
using Quaberia.ERP.Sage200Online.Interfaces;
using System;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class Warehouse : IHasId, IHasDateTimeUpdated
    {
        public int? id { get; set; }
        public string name { get; set; }
        public DateTime? date_time_updated { get; set; }
    }
}
