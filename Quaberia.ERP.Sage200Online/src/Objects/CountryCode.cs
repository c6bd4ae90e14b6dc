/*
 * Country record with name, code and an EU membership flag, keyed by id through
 * BaseSage200Object's default GetInternalId.
 */
using System;
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class CountryCode : BaseSage200Object, IHasId, IHasDateTimeUpdated
    {
        public int? id { get; set; }
        public DateTime? date_time_updated { get; set; }
        public string name { get; set; }
        public string code { get; set; }
        public bool? eu_member { get; set; }
    }
}
