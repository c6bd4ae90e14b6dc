/*
 * Wraps a nullable bool that is written as upper-case element text, TRUE or FALSE, with empty text
 * for null. Reading it back accepts only those two exact words.
 */
using System;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Visualsoft.Objects
{
    public class VisualsoftBool
    {
        [XmlIgnore]
        public bool? Value { get; set; }

        [XmlIgnore]
        public bool? HasValue => Value.HasValue;

        [XmlText]
        public string SerializedValue
        {
            get
            {
                if (Value.HasValue)
                {
                    // For true, ToString gives "True", and ToUpper turns it into "TRUE".
                    return Value.ToString().ToUpper();
                }
                return string.Empty;
            }
            set
            {
                // Matching is case-sensitive. Text such as "true", "1" or an empty string leaves
                // Value null.
                if (value.Equals("TRUE"))
                {
                    Value = true;
                }
                else if (value.Equals("FALSE"))
                {
                    Value = false;
                }
                else
                {
                    Value = null;
                }
            }
        }

        /// <summary>
        /// Lets a plain bool be passed wherever a VisualsoftBool is expected, such as
        /// successful_only.
        /// </summary>
        public static implicit operator VisualsoftBool(bool value) => new VisualsoftBool { Value = value };
        public static implicit operator bool?(VisualsoftBool vsBool) => vsBool.Value;
    }
}
