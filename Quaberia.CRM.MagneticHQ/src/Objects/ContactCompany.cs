/*
 * A serializable company record that inherits ExternalId. It nests a Contact as KeyPerson and a
 * User as owner. Custom fields come in two forms: raw JSON tokens in CustomFields, and converted
 * CustomField trees exposed through QuaberiaCustomFields for XML. The JSON form takes priority
 * whenever it has entries, so JSON input and XML output both go through the same element name.
 */
#region using

using System;
using System.Xml.Serialization;

using Newtonsoft.Json;

using Quaberia.Core.Objects;
using Quaberia.CRM.MagneticHQ.Objects.Helpers;

#endregion

namespace Quaberia.CRM.MagneticHQ.Objects {

    [Serializable]
    public class ContactCompany : BaseMagneticHQObject {

        #region Public Properties

        /// <summary>
        /// Id and the three flags below are nullable, so "not sent" stays distinct from 0 or false.
        /// </summary>
        public long? Id { get; set; }
        public long Version { get; set; }
        public string Name { get; set; }
        public string ContactPerson { get; set; }
        public string BillingName { get; set; }
        public string ContactNumber { get; set; }
        public string EmailAddress { get; set; }
        public string PhysicalAddress { get; set; }
        public string PostalAddress { get; set; }
        public string Website { get; set; }
        public string MailDomain { get; set; }
        public string Description { get; set; }
        public long CreatedDate { get; set; }
        public string OtherInfo { get; set; }
        public string ExternalReference { get; set; }
        public string Tag { get; set; }
        public string TaxNumber { get; set; }
        public MagneticHQ.Objects.Contact KeyPerson { get; set; }
        public User Owner { get; set; }
        public bool? Global { get; set; }
        public bool? ApprovedAccountsCustomer { get; set; }
        public bool? ApprovedAccountsSupplier { get; set; }
        public long LastActivityDate { get; set; }
        public long? ModifiedDate { get; set; }

        /// <summary>
        /// Raw JSON custom fields keyed by numeric field id. They are kept out of XML, where
        /// QuaberiaCustomFields is written under the same element name.
        /// </summary>
        [XmlIgnore, JsonProperty("CustomFields")]
        public SerializableDictionary<long, Newtonsoft.Json.Linq.JToken> CustomFields { get; set; }

        /// <summary>
        /// Whichever of the two custom field forms the getter picks, XML writes it as the
        /// CustomFields element.
        /// </summary>
        [JsonIgnore, XmlElement("CustomFields")]
        public SerializableDictionary<long, CustomField> QuaberiaCustomFields {
            get {
                // A null or empty JSON dictionary falls through to the stored value. With one JSON
                // entry, the getter returns that entry converted, even if the setter was given
                // something else.
                if (CustomFields != null && CustomFields.Count > 0) {
                    // This is recomputed through ConvertToCustomField on every get, so edits to
                    // the returned dictionary do not flow back into CustomFields.
                    return CustomFields.ConvertToCustomField();
                }

                // This can be null when nothing was ever assigned and no JSON fields exist.
                return _QuaberiaCustomFields;
            }
            set {
                // While CustomFields has entries, a value set here is stored but not returned.
                _QuaberiaCustomFields = value;
            }
        }

        /// <summary>
        /// Holds whatever was set on QuaberiaCustomFields, returned only when there are no JSON
        /// fields.
        /// </summary>
        SerializableDictionary<long, CustomField> _QuaberiaCustomFields { get; set; }

        #endregion
    }

}
