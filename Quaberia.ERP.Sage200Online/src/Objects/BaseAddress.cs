/*
 * Abstract address shared by trader address types, with four free-text lines, city, county,
 * postcode and contact. It stands outside BaseSage200Object, so it has no external_id or errors.
 */
using System;
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public abstract class BaseAddress : IHasId, IHasDateTimeUpdated
    {
        public int? id { get; set; }
        public DateTime? date_time_updated { get; set; }
        public string address_1 { get; set; }
        public string address_2 { get; set; }
        public string address_3 { get; set; }
        public string address_4 { get; set; }
        public string city { get; set; }
        public string county { get; set; }
        public string postcode { get; set; }
        public string contact { get; set; }
        public int? address_country_code_id { get; set; }
        /// <summary>
        /// Country object held next to address_country_code_id; unlike the linked objects on
        /// transactions, it has no JsonIgnore.
        /// </summary>
        public CountryCode address_country_code { get; set; }
    }
}
