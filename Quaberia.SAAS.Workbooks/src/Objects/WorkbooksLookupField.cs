/*
 * Represents a lookup condition in XML: a field name, a value, an optional value type and an
 * optional operator. The type and operator are read-only enums that XmlSerializer fills through
 * their string attributes. GetLookupValue treats the value as a field name and resolves it against
 * a record when the type says so.
 */
using System;
using System.Xml.Serialization;
using Quaberia.SAAS.Workbooks.Enums;
using Quaberia.SAAS.Workbooks.Extensions;

namespace Quaberia.SAAS.Workbooks.Objects
{
    public class WorkbooksLookupField : WorkbooksField
    {
        [XmlIgnore]
        private LookupValueType? _valueType;
        [XmlIgnore]
        public LookupValueType? ValueType => _valueType;
        [XmlAttribute("Type")]
        public string ValueTypeString
        {
            get
            {
                if (!_valueType.HasValue)
                {
                    return string.Empty;
                }
                else
                {
                    return _valueType.ToString();
                }
            }
            set
            {
                if (!String.IsNullOrEmpty(value))
                {
                    // Parsing ignores case, and text that names no member leaves the type unset
                    // rather than failing.
                    if (Enum.TryParse(value, true, out LookupValueType t))
                        _valueType = t;
                    else
                        _valueType = null;
                }
                else
                    _valueType = null;
            }
        }

        /// <summary>
        /// Leaves out the Type attribute whenever no type is set.
        /// </summary>
        public bool ShouldSerializeValueTypeString()
        {
            return !string.IsNullOrEmpty(ValueTypeString);
        }

        [XmlIgnore]
        private ComparisonType? _operator { get; set; }
        [XmlIgnore]
        public ComparisonType? Operator => _operator;
        [XmlAttribute("Operator")]
        public string OperatorString
        {
            get
            {
                if (!_operator.HasValue)
                {
                    return string.Empty;
                }
                else
                {
                    return _operator.ToString();
                }
            }
            set
            {
                if (!String.IsNullOrEmpty(value))
                {
                    // The text goes through GetComparisonType rather than enum parsing, so the
                    // member name that the getter writes reads back only if that method accepts
                    // it.
                    _operator = ComparisonTypeExtensions.GetComparisonType(value); 
                }
                else
                    _operator = null;
            }
        }

        public bool ShouldSerializeOperatorString()
        {
            return !string.IsNullOrEmpty(OperatorString);
        }

        public string GetLookupValue(WorkbooksRecord record)
        {
            // A null type falls to the literal branch, so the value counts as a field name only
            // when Field is set and a record is given. A missing field then yields null.
            if (record != null && ValueType == LookupValueType.Field)
            {
                return record.Fields[Value]?.Value;
            }
            else
            {
                return Value;
            }
        }
    }
}
