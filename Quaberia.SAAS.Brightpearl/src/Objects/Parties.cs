/*
 * Holds the customer, supplier, delivery and billing parties of a record, each with name, address
 * and contact details.
 */
namespace Quaberia.SAAS.Brightpearl.Objects
{
    using System.Xml.Serialization;
    using Newtonsoft.Json;

    public class Parties
    {
        public Party customer { get; set; }

        public Party supplier { get; set; }

        public Party delivery { get; set; }

        public Party billing { get; set; }
    }

    public class Party
    {
        /// <summary>
        /// JSON carries the flat contactId while XML carries the nested contact. Setting contactId
        /// replaces contact with a new Contact holding only that id, discarding other contact data.
        /// A null contact reads as a null contactId.
        /// </summary>
        [XmlIgnore]
        public int? contactId
        {
            get { return contact?.contactId; }
            set { contact = new Objects.Contact { contactId = value }; }
        }

        [JsonIgnore]
        public Contact contact { get; set; }

        public string addressFullName { get; set; }

        public string companyName { get; set; }

        public string addressLine1 { get; set; }

        public string addressLine2 { get; set; }

        public string addressLine3 { get; set; }

        public string addressLine4 { get; set; }

        public string postalCode { get; set; }

        public string country { get; set; }

        public string countryIsoCode { get; set; }

        public string telephone { get; set; }

        public string mobileTelephone { get; set; }

        public string email { get; set; }
    }
}
