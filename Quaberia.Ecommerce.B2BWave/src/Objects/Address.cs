/*
 * Data holder for one B2B Wave address, read from and written to JSON and written to XML as an
 * address element. Unrecognised JSON properties go into the inherited custom field store.
 */
using System;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.B2BWave.Objects
{
    [Serializable]
    [XmlType("address")]
    public class Address : B2BWaveBaseObject
    {
        public Address() { }

        /// <summary>
        /// This id hides the inherited id, so code holding the object as B2BWaveBaseObject reads
        /// the base property.
        /// </summary>
        public string id { get; set; }
        public string address { get; set; }
        public string address2 { get; set; }
        public string city { get; set; }
        public string province { get; set; }
        public string country { get; set; }
        public string postal_code { get; set; }
        /// <summary>
        /// phone and last_used_at are typed object, so they take whatever JSON value arrives.
        /// </summary>
        public object phone { get; set; }
        public string address_type { get; set; }
        public string customer_id { get; set; }
        public DateTime created_at { get; set; }
        public DateTime updated_at { get; set; }
        public object last_used_at { get; set; }
        public string title { get; set; }
    }
}
