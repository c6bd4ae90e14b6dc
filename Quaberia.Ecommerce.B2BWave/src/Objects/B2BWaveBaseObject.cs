using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Xml.Serialization;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.B2BWave.Extensions;
using Quaberia.Core.Extensions;

namespace Quaberia.Ecommerce.B2BWave.Objects
{
    public abstract class B2BWaveBaseObject
    {
        public string id { get; set; }

        /// <summary>
        /// Holds unrecognised JSON properties when reading from the API; it is excluded from XML,
        /// where quaberia_custom_fields is used instead.
        /// </summary>
        [XmlIgnore]
        [JsonExtensionData]
        public SerializableDictionary<string, JToken> custom_fields { get; set; }

        [JsonIgnore]
        [XmlElement("custom_fields")]
        public SerializableDictionary<string, CustomField> quaberia_custom_fields
        {
            get
            {
                // Values read from JSON take precedence over any value set through XML.
                if (custom_fields != null && custom_fields.Count > 0)
                {
                    return custom_fields.ConvertToCustomField();
                }
                else
                {
                    return _quaberia_custom_fields;
                }

            }
            set
            {
                _quaberia_custom_fields = value;
            }
        }

        /// <summary>
        /// This name matches no property on this class, so Json.NET's ShouldSerialize convention
        /// does not apply it to quaberia_custom_fields.
        /// </summary>
        public bool ShouldSerializezynk_custom_fields()
        {
            return quaberia_custom_fields != null && quaberia_custom_fields.Count > 0;
        }

        private SerializableDictionary<string, CustomField> _quaberia_custom_fields { get; set; }

    }
}
