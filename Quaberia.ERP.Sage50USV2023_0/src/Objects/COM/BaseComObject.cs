/*
 * Writes a record as XML elements and reads typed values back, while collecting the numeric field
 * ids of what was written. WriteTo starts a fresh id list and runs the subclass's WriteXml, which
 * emits elements through the WriteXmlElement overloads. It then returns the distinct ids and drops
 * the list. Each typed overload turns a nullable value into text and writes nothing for null, so a
 * skipped field adds no id. The read helpers return null when element text does not match the
 * expected form.
 */
using System;
using System.Linq;
using System.Xml;
using System.Collections.Generic;
using Quaberia.ERP.Sage50USV2023_0.Helpers;

namespace Quaberia.ERP.Sage50USV2023_0.Objects.COM
{
    public abstract class BaseComObject
    {
        /// <summary>
        /// Non-null only while WriteTo runs, so a WriteXmlElement call made outside WriteTo reaches
        /// Add on null and throws NullReferenceException.
        /// </summary>
        private List<short> _fieldIds;

        /// <summary>
        /// Unpadded month and day with a two-digit year: 3 January 2024 is written "1/3/24", and
        /// reading requires the same pattern.
        /// </summary>
        private const string DateFormat = "M/d/yy";

        public abstract string ListElementName { get; }

        public abstract string ElementName { get; }

        protected abstract void WriteXml(XmlWriter xmlWriter);

        public abstract void ReadFrom(XmlReader reader);

        public IEnumerable<short> WriteTo(XmlWriter xmlWriter)
        {
            _fieldIds = new List<short>();
            WriteXml(xmlWriter);
            // Distinct is lazy and holds the list object itself, so nulling the field next does
            // not empty the result; a tag written twice appears once.
            var retVal = _fieldIds.Distinct();
            _fieldIds = null;

            return retVal;
        }

        /// <summary>
        /// A null value writes no element and records no id, but an empty string still writes an
        /// empty element and records the id.
        /// </summary>
        protected void WriteXmlElement(XmlWriter xmlWriter, string elementName, Int16 tagID, string value, IEnumerable<(string, string)> attributes = null)
        {
            if (value != null)
            {
                xmlWriter.WriteStartElement(elementName);
                if (attributes != null)
                {
                    foreach ((string name, string val) in attributes)
                    {
                        xmlWriter.WriteAttributeString(name, val);
                    }
                }
                if (value != null)
                    xmlWriter.WriteString(value);
                xmlWriter.WriteEndElement();

                _fieldIds.Add(tagID);
            }
        }

        protected void WriteXmlElement(XmlWriter xmlWriter, string elementName, Int16 tagID, string value, string type)
        {
            // Adds one xsi:type attribute holding the type with a paw: prefix, so type "date"
            // gives paw:date.
            WriteXmlElement(xmlWriter, elementName, tagID, value, new[] { ("xsi:type", $"paw:{type}") });
        }

        protected void WriteXmlElement(XmlWriter xmlWriter, string elementName, Int16 tagID, bool? value)
        {
            if (value.HasValue)
            {
                WriteXmlElement(xmlWriter, elementName, tagID, value.Value ? "TRUE" : "FALSE", attributes: null);
            }
        }

        protected void WriteXmlElement(XmlWriter xmlWriter, string elementName, Int16 tagID, int? value)
        {
            if (value.HasValue)
            {
                WriteXmlElement(xmlWriter, elementName, tagID, value.Value.ToString(), attributes: null);
            }
        }

        protected void WriteXmlElement(XmlWriter xmlWriter, string elementName, Int16 tagID, decimal? value)
        {
            if (value.HasValue)
            {
                // Uses the invariant culture, so the decimal mark is always a point.
                WriteXmlElement(xmlWriter, elementName, tagID, value.Value.ToString(System.Globalization.CultureInfo.InvariantCulture), attributes: null);
            }
        }

        protected void WriteXmlElement(XmlWriter xmlWriter, string elementName, Int16 tagID, Guid? value)
        {
            if (value.HasValue)
            {
                // Written as the hyphenated guid text in upper case wrapped in braces.
                WriteXmlElement(xmlWriter, elementName, tagID, $"{{{value.Value.ToString().ToUpper()}}}", attributes: null);
            }
        }

        protected void WriteXmlElement(XmlWriter xmlWriter, string elementName, Int16 tagID, DateTime? value)
        {
            if (value.HasValue)
            {
                // Routed through the typed overload with "date", so the element carries xsi:type
                // paw:date and any time of day is dropped.
                WriteXmlElement(xmlWriter, elementName, tagID, value.Value.ToString(DateFormat, System.Globalization.CultureInfo.InvariantCulture), "date");
            }
        }

        protected bool? ReadXmlElementAsBool(XmlReader reader)
        {
            // Case-blind: "true", "True" and "TRUE" all give true; any other text, including
            // empty, gives null.
            var value = reader.ReadElementContentAsString()?.ToUpper();
            if (value == "TRUE") return true;
            if (value == "FALSE") return false;

            return new bool?();
        }

        protected decimal? ReadXmlElementAsDecimal(XmlReader reader)
        {
            // Commas are stripped before parsing, so "1,234.50" reads as 1234.50; text that still
            // fails to parse gives null.
            var value = reader.ReadElementContentAsString()?.Replace(",", "");
            if (decimal.TryParse(value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var result))
            {
                return result;
            }

            return new decimal?();
        }

        protected Guid ReadXmlElementAsGuid(XmlReader reader)
        {
            // Not nullable; the result for empty or malformed text depends on ComHelper.
            return ComHelper.ParseComGuidString(reader.ReadElementContentAsString());
        }
        protected DateTime? ReadXmlElementAsDateTime(XmlReader reader)
        {
            var str = reader.ReadElementContentAsString();
            // Exact pattern with en-US rules and local kind: "1/3/24" becomes 3 January 2024 as
            // local time, while "1/3/24 10:00" fails and yields null.
            if (DateTime.TryParseExact(str, DateFormat, new System.Globalization.CultureInfo("en-US"), System.Globalization.DateTimeStyles.AssumeLocal, out var result))
            {
                return result;
            }

            return new DateTime?();
        }
    }
}
