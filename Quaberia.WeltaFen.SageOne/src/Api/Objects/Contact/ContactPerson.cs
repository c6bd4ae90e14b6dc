/*
 * Data object for one person at a contact, holding contact details, two flags and an optional link
 * to an Address by id and by object. Its type ids and types are XML arrays whose items are named
 * contact_person_type_id and contact_person_type.
 */
using System;
using System.Xml.Serialization;

namespace WeltaFen.SageOne.Api.Objects.Contact
{
    public class ContactPerson : BaseSageOneFilterableObject
    {
        public DateTime? deleted_at { get; set; }
        [XmlArrayItem("contact_person_type_id")]
        public string[] contact_person_type_ids { get; set; }
        [XmlArrayItem("contact_person_type")]
        public ContactPersonType[] contact_person_types { get; set; }
        public string name { get; set; }
        public string job_title { get; set; }
        public string telephone { get; set; }
        public string mobile { get; set; }
        public string email { get; set; }
        public string fax { get; set; }
        public bool? is_main_contact { get; set; }
        public bool? contactable { get; set; }
        public string address_id { get; set; }
        public Address address { get; set; }
    }
}
