using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Objects;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.WooCommerceV3.Objects
{
    /// <summary>
    /// A meta data entry for a WooCommerce object.
    /// </summary>
    public class Meta
    {
        /// <summary>
        /// Entity ID.
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// Meta key.
        /// </summary>
        public string key { get; set; }

        /// <summary>
        /// Meta value.
        /// </summary>
        [JsonProperty("value")]
        [XmlIgnore]
        public JToken woo_value { get; set; }

        /// <summary>
        /// Holds the value only while woo_value is null, for example during XML deserialisation.
        /// </summary>
        private SerializableObject _quaberia_value;

        /// <summary>
        /// XML reads and writes this wrapper under "value", while JSON uses woo_value under the
        /// same name.
        /// </summary>
        [XmlElement("value")]
        [JsonIgnore]
        public SerializableObject quaberia_value {
            get
            {
                // woo_value takes precedence, and a new wrapper is built on every read, so changes
                // made to the returned object are not stored.
                if (woo_value != null)
                {
                    return new SerializableObject(woo_value);
                }
                return _quaberia_value;
            }
            set
            {
                _quaberia_value = value;
                // Keeps both representations in step so that a value set from XML is also sent as
                // JSON. A null value reaches ToJToken here.
                woo_value = _quaberia_value.ToJToken();
            }
        }
    }
}
