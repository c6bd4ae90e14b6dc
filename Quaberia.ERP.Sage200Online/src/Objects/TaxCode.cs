/*
 * A tax code lookup entry with its number, name and nullable rate, identified and timestamped
 * through the shared interfaces.
 */
using Quaberia.ERP.Sage200Online.Interfaces;
using System;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class TaxCode : IHasId, IHasDateTimeUpdated
    {
        public int? id { get; set; }
        public DateTime? date_time_updated { get; set; }
        public int? code { get; set; }
        public string name { get; set; }
        public decimal? tax_rate { get; set; }
    }
}
