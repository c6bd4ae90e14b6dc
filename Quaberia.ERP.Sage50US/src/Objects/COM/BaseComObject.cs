/*
 * Serializes objects to and from XML elements and records the numeric field id of each element it
 * writes. WriteTo makes a fresh id list, runs the subclass's WriteXml, and returns the distinct
 * ids that were collected. WriteXml calls the typed WriteXmlElement overloads, which turn each
 * nullable value into text and then pass it to the core string overload. A null value writes no
 * element and records no id. The Read helpers parse element text back into the same text forms.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using Quaberia.Core.Properties;
using Quaberia.ERP.Sage50US.Helpers;

namespace Quaberia.ERP.Sage50US.Objects.COM
{
    public abstract class BaseComObject
    {
        /// <summary>
        /// One pattern serves both writing and reading: no leading zeros on month or day, and a
        /// two-digit year.
        /// </summary>
        private const string DateFormat = "M/d/yy";
        /// <summary>
        /// This list exists only while WriteTo runs, so WriteXmlElement must be called only from
        /// within WriteXml.
        /// </summary>
        private List<short> _fieldIds;

        public abstract string ListElementName { get; }

        public abstract string ElementName { get; }

        /// <summary>
        /// Field ids written more than once are reported once, because of Distinct. The field is
        /// cleared afterwards, so each call starts with an empty list.
        /// </summary>
        public IEnumerable<short> WriteTo(XmlWriter xmlWriter)
        {
            _fieldIds = new List<short>();

            this.WriteXml(xmlWriter);

            var fieldIds = _fieldIds.Distinct();

            _fieldIds = null;

            return fieldIds;
        }

        protected abstract void WriteXml(XmlWriter xmlWriter);

        public abstract void ReadFrom(XmlReader reader);

        /// <summary>
        /// Every typed overload ends up here. The field id is added only after the element is fully
        /// written, so a skipped null value never shows up in the returned ids.
        /// </summary>
        protected void WriteXmlElement(XmlWriter xmlWriter, string elementName, short fieldId, string value, IEnumerable<(string, string)> attributes = null)
        {
            if (value == null) { return; }

            xmlWriter.WriteStartElement(elementName);

            if (attributes != null)
            {
                foreach (var (key, val) in attributes)
                {
                    xmlWriter.WriteAttributeString(key, val);
                }
            }

            if (value != null)
            {
                xmlWriter.WriteString(value);
            }
            xmlWriter.WriteEndElement();

            _fieldIds.Add(fieldId);
        }

        /// <summary>
        /// Wraps the type name in an xsi:type attribute with a paw prefix; for example, "date"
        /// becomes xsi:type="paw:date".
        /// </summary>
        protected void WriteXmlElement(XmlWriter xmlWriter, string elementName, short fieldId, string value, string type)
        {
            var attributes = new[]
            {
                ("xsi:type", $"paw:{type}"),
            };

            this.WriteXmlElement(xmlWriter, elementName, fieldId, value, attributes);
        }

        protected void WriteXmlElement(XmlWriter xmlWriter, string elementName, short fieldId, bool? value)
        {
            if (value == null)
            {
                return;
            }

            // Writes uppercase TRUE or FALSE, the same two texts that ReadXmlElementAsBool
            // accepts.
            this.WriteXmlElement(xmlWriter, elementName, fieldId, value.Value ? "TRUE" : "FALSE", attributes: null);
        }

        protected void WriteXmlElement(XmlWriter xmlWriter, string elementName, short fieldId, int? value)
        {
            if (value == null)
            {
                return;
            }

            this.WriteXmlElement(xmlWriter, elementName, fieldId, value.ToString(), attributes: null);
        }

        protected void WriteXmlElement(XmlWriter xmlWriter, string elementName, short fieldId, decimal? value)
        {
            if (value == null)
            {
                return;
            }

            // Uses the invariant culture's format, so the decimal separator is always a dot,
            // e.g. "1.5".
            this.WriteXmlElement(xmlWriter, elementName, fieldId, value.Value.ToString(CultureInfo.InvariantCulture), attributes: null);
        }

        protected void WriteXmlElement(XmlWriter xmlWriter, string elementName, short fieldId, Guid? value)
        {
            if (value == null)
            {
                return;
            }

            // Writes the Guid's hyphenated text in uppercase and wraps it in braces.
            this.WriteXmlElement(xmlWriter, elementName, fieldId, "{" + value.ToString().ToUpper() + "}", attributes: null);
        }

        protected void WriteXmlElement(XmlWriter xmlWriter, string elementName, short fieldId, DateTime? value)
        {
            if (value == null)
            {
                return;
            }

            // Formatting uses the invariant culture, so the slashes stay as they are, and the
            // element is tagged with the paw date type.
            this.WriteXmlElement(xmlWriter, elementName, fieldId, value.Value.ToString(DateFormat, CultureInfo.InvariantCulture), "date");
        }

        /// <summary>
        /// The text is uppercased first, so the match ignores case. Any other text, including
        /// empty, gives null rather than false.
        /// </summary>
        protected bool? ReadXmlElementAsBool(XmlReader reader)
        {
            var val = reader.ReadElementContentAsString()?.ToUpper();

            if (val == "TRUE")
                return true;
            if (val == "FALSE")
                return false;

            return null;
        }

        protected decimal? ReadXmlElementAsDecimal(XmlReader reader)
        {
            // Thousands separators are removed first, so "1,234.50" reads as 1234.50 using the
            // invariant culture's dot decimal separator; unparseable text yields null.
            var val = reader.ReadElementContentAsString()?.Replace(",", "");

            if (decimal.TryParse(val, NumberStyles.Number, CultureInfo.InvariantCulture, out var dec))
            {
                return dec;
            }

            return null;
        }

        /// <summary>
        /// Unlike the other readers, this one returns a non-nullable value and leaves all parsing
        /// to ParseComGuidString.
        /// </summary>
        protected Guid ReadXmlElementAsGuid(XmlReader reader)
        {
            return reader.ReadElementContentAsString().ParseComGuidString();
        }

        protected DateTime? ReadXmlElementAsDateTime(XmlReader reader)
        {
            var val = reader.ReadElementContentAsString();

            // Parsing uses the same pattern as writing, with en-US rules. AssumeLocal marks the
            // result as local time, and text that does not fit the pattern gives null.
            if (DateTime.TryParseExact(val, DateFormat, new CultureInfo("en-US"), DateTimeStyles.AssumeLocal, out var dateTime))
            {
                return dateTime;
            }

            return null;
        }
    }
}
