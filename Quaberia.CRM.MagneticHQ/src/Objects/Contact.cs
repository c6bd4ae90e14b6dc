#region > Using

using System;
using System.Xml.Serialization;

using Newtonsoft.Json;

using Quaberia.Core.Objects;
using Quaberia.CRM.MagneticHQ.Objects.Helpers;

#endregion

namespace Quaberia.CRM.MagneticHQ.Objects {

    /// <summary>
    /// Contact class.
    /// </summary>
    [Serializable]
    public class Contact {

        #region Public Properties

        public long Id { get; set; }
        public long Version { get; set; }
        public string Title { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string FullName { get; set; }
        public string LandNumber { get; set; }
        public string CellNumber { get; set; }
        public string FaxNumber { get; set; }
        public string Email { get; set; }
        public string PhysicalAddress { get; set; }
        public string PostalAddress { get; set; }
        public string Position { get; set; }
        public string OtherInfo { get; set; }
        public string ExternalReference { get; set; }
        public string Tag { get; set; }
        public long CreatedDate { get; set; }
        public User Owner { get; set; }
        public bool Global { get; set; }

        /// <summary>
        /// Raw JSON custom fields keyed by numeric field id. They are kept out of XML, where
        /// QuaberiaCustomFields is written under the same element name.
        /// </summary>
        [XmlIgnore, JsonProperty("CustomFields")]
        public SerializableDictionary<long, Newtonsoft.Json.Linq.JToken> CustomFields { get; set; }

        /// <summary>
        /// The getter converts the JSON fields whenever any exist, so a value set here is returned
        /// only while CustomFields is null or empty.
        /// </summary>
        [JsonIgnore, XmlElement("CustomFields")]
        public SerializableDictionary<long, CustomField> QuaberiaCustomFields {
            get {
                if (CustomFields != null && CustomFields.Count > 0) {
                    return CustomFields.ConvertToCustomField();
                }

                return _QuaberiaCustomFields;
            }
            set {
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
