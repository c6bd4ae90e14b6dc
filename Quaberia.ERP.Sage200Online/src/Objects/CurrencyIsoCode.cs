/*
 * ISO currency code and name keyed by id, not derived from BaseSage200Object.
 */
using System;
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class CurrencyIsoCode : IHasId, IHasDateTimeUpdated
    {
        public int? id { get; set; }
        public DateTime? date_time_updated { get; set; }
        public string code { get; set; }
        public string name { get; set; }
    }
}
