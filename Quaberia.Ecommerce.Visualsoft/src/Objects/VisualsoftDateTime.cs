/*
 * Wraps a nullable DateTime that is written as element text in the form yyyy-MM-dd HH:mm:ss. It is
 * read back leniently, so text that cannot be parsed becomes null instead of failing
 * deserialization.
 */
using System;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Visualsoft.Objects
{
    public class VisualsoftDateTime
    {
        [XmlIgnore]
        public DateTime? Value { get; set; }

        [XmlIgnore]
        public bool HasValue => Value.HasValue;

        [XmlText]
        public string SerializedValue
        {
            get
            {
                if (Value.HasValue)
                {
                    return Value.Value.ToString("yyyy-MM-dd HH:mm:ss");
                }
                // Returning null for a missing value means no element text is written, instead of
                // an empty string.
                return null;
            }
            set
            {
                DateTime convertedValue;

                // Parsing uses DateTime.TryParse with the current culture, so forms other than the
                // written one may also be accepted. Null, empty or unparseable text clears Value.
                if (!string.IsNullOrEmpty(value) && DateTime.TryParse(value, out convertedValue))
                {
                    Value = convertedValue;
                }
                else
                {
                    Value = null;
                }
            }
        }

        /// <summary>
        /// A null DateTime? still produces a wrapper, just one whose Value is null.
        /// </summary>
        public static implicit operator VisualsoftDateTime(DateTime? value) => new VisualsoftDateTime { Value = value };
        /// <summary>
        /// Returns null if vsDateTime itself is null.
        /// </summary>
        public static implicit operator DateTime?(VisualsoftDateTime vsDateTime) => vsDateTime?.Value;
    }
}
