/*
 * Plain data holder for an address record exchanged with the Prestashop API. It carries optional
 * links to a customer, manufacturer, supplier, warehouse, country and state, plus free-text name,
 * street and contact fields.
 */
using System;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects
{
    public class Address : BaseObject
    {
        public Address() { }
        /// <summary>
        /// Each link id is nullable and starts null, so an address may point to none of these
        /// owners.
        /// </summary>
        public Nullable<long> id_customer { get; set; }
        public Nullable<long> id_manufacturer { get; set; }
        public Nullable<long> id_supplier { get; set; }
        public Nullable<long> id_warehouse { get; set; }
        public Nullable<long> id_country { get; set; }
        public Nullable<long> id_state { get; set; }
        public string alias { get; set; }
        public string company { get; set; }
        public string firstname { get; set; }
        public string lastname { get; set; }
        public string address1 { get; set; }
        public string address2 { get; set; }
        public string city { get; set; }
        public string postcode { get; set; }
        public string phone { get; set; }
        public string country { get; set; }
    }
}
