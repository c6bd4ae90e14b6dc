/*
 * A serializable record for a grouping. It nests a ContactCompany, a Contact, and three Users as
 * owner, author and winner. Custom fields arrive as raw JSON tokens in CustomFields. XML instead
 * writes QuaberiaCustomFields, the converted CustomField trees, under the same element name.
 * Whenever the JSON form has entries, it wins.
 */
#region > Using

using System;
using System.Xml.Serialization;

using Newtonsoft.Json;

using Quaberia.Core.Objects;
using Quaberia.CRM.MagneticHQ.Objects.Helpers;

#endregion

namespace Quaberia.CRM.MagneticHQ.Objects {

    [Serializable]
    public class Grouping {

        #region Public Properties

        /// <summary>
        /// Id and every date below are non-nullable, so absent values read as 0.
        /// </summary>
        public long Id { get; set; }
        public long Version { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Extra { get; set; }
        public string Access { get; set; }
        public long CreatedDate { get; set; }
        public long ModifiedDate { get; set; }
        public long SignedDate { get; set; }
        public long StartDate { get; set; }
        public long EndDate { get; set; }
        public string ExternalReference { get; set; }
        public bool Signed { get; set; }
        public string Status { get; set; }
        public decimal Amount { get; set; }
        public decimal MonthlyAmount { get; set; }
        public int PercentageComplete { get; set; }
        public bool Complete { get; set; }
        public bool Archive { get; set; }
        public string Tag { get; set; }
        public string TaskStatuses { get; set; }
        public ContactCompany ContactCompany { get; set; }
        public Contact Contact { get; set; }
        public User Owner { get; set; }
        public User Author { get; set; }
        public User Winner { get; set; }
        public string DefaultBillable { get; set; }
        public string TimeWarning { get; set; }
        public string GrossProfitFinancialWarning { get; set; }
        public string NetProfitFinancialWarning { get; set; }
        public int Duration { get; set; }

        /// <summary>
        /// Raw JSON custom fields keyed by numeric field id. They are kept out of XML, where
        /// QuaberiaCustomFields is written under the same element name.
        /// </summary>
        [XmlIgnore, JsonProperty("CustomFields")]
        public SerializableDictionary<long, Newtonsoft.Json.Linq.JToken> CustomFields { get; set; }

        /// <summary>
        /// The getter chooses between the converted JSON fields and the stored value, and XML
        /// serializes the choice as CustomFields.
        /// </summary>
        [JsonIgnore, XmlElement("CustomFields")]
        public SerializableDictionary<long, CustomField> QuaberiaCustomFields {
            get {
                // JSON entries, when present, override the stored value. An empty dictionary
                // counts as none, the same as null.
                if (CustomFields != null && CustomFields.Count > 0) {
                    // The conversion reruns on every read. Changing the returned dictionary
                    // therefore does not touch CustomFields.
                    return CustomFields.ConvertToCustomField();
                }

                // This may be null when the setter was never used and there are no JSON fields.
                return _QuaberiaCustomFields;
            }
            // Anything assigned here is kept but hidden while CustomFields has entries, so after
            // XML deserialization the getter returns this value only if no JSON fields were set.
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
