/*
 * Holds one custom attribute as a code plus a value that is either a single item or a list, stored
 * in one ArrayOrSingle<object> that JSON reads and writes directly through raw_value. XML instead
 * goes through Value and Values, which rebuild that store when set and show it as strings when
 * read; each returns null for the form it does not hold, so the ShouldSerialize methods write at
 * most one of value and values. The XML reader fills the Values list after assigning it, so the
 * raw_value getter copies that list in whenever its count has changed. The option-label settings
 * are XML attributes only, kept as nullable bools parsed from text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.Ecommerce.MagentoV2.Interfaces;
using Newtonsoft.Json;
using Quaberia.Ecommerce.MagentoV2.ApiClient;

namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    /// <summary>
    /// This type is used in many objects as a way to use custom storage attributes.
    /// </summary>
    [Serializable()]
    public class CustomAttribute : BaseMagentoObject
    {
        /// <summary>
        /// A null flag means the setting was not given, so its XML attribute is left out.
        /// </summary>
        private bool? _lookupOptionLabel = null;
        private bool? _caseSensitiveOptionLabelLookup = null;
        private bool? _createNewOptionLabel = null;
        private ArrayOrSingle<object> _rawValue;
        /// <summary>
        /// The list the XML reader holds, kept by reference so items it adds later can still be
        /// seen.
        /// </summary>
        private List<string> _xmlValues = null;
        /// <summary>
        /// How many items of _xmlValues have been copied into _rawValue; the getter copies again
        /// only when the count differs.
        /// </summary>
        private int _xmlValuesCopied = 0;

        public string attribute_code { get; set; }

        [JsonConverter(typeof(SingleOrArrayConverter<object>))]
        [JsonProperty("value")]
        [XmlIgnore]
        public ArrayOrSingle<object> raw_value
        {
            get
            {
                // The XML reader sets Values to an empty list, then reads Values back and adds the
                // items to the list it gets, which is that same list; they are copied in here.
                if (_xmlValues != null && _rawValue != null && _rawValue.is_array && _xmlValues.Count != _xmlValuesCopied)
                {
                    // A fresh copy replaces the values, so with three items read the store holds
                    // exactly those three, not duplicates.
                    _rawValue.values = new List<object>(_xmlValues);
                    _xmlValuesCopied = _xmlValues.Count;
                }
                return _rawValue;
            }
            set
            {
                _rawValue = value;
                // Any direct assignment cuts the link to the XML list, so later growth of that
                // list no longer changes the value.
                _xmlValues = null;
            }
        }

        public CustomAttribute() : base()
        {
            // A new attribute starts as a single value with nothing in it, so Value reads as null
            // and nothing is written to XML.
            raw_value = new ArrayOrSingle<object>();
            raw_value.is_array = false;
        }


        [JsonIgnore]
        [XmlElement("value")]
        public string Value
        {
            get
            {
                if (raw_value.is_array)
                {
                    // Returning null in the list form makes ShouldSerializeValue false, so a list
                    // is never also written as a single value.
                    return null;
                }
                else
                {
                    // A JSON number 5 comes back as "5". Setting Value to null stores a one-item
                    // list holding null, and it reads back as null.
                    return raw_value?.values?.FirstOrDefault()?.ToString();
                }

            }
            set
            {
                raw_value = new ArrayOrSingle<object>();
                raw_value.is_array = false;
                raw_value.values = new List<object> { value };
            }
        }

        [JsonIgnore]
        [XmlArray("values")]
        [XmlArrayItem("value")]
        public List<string> Values
        {
            get
            {
                if (raw_value.is_array)
                {
                    // Outside XML reading this is a new list built from the stored values, so
                    // changing it does not change the attribute.
                    return _xmlValues ?? new List<string>(raw_value?.values?.Select(v => v?.ToString()));
                }
                else
                {
                    return null;
                }
            }
            set
            {
                raw_value = new ArrayOrSingle<object>()
                {
                    is_array = true,
                    values = new List<object>(value)
                };
                // This comes after the raw_value assignment because that setter clears _xmlValues.
                _xmlValues = value;
                _xmlValuesCopied = value.Count;
            }
        }

        public virtual bool ShouldSerializeValue()
        {
            return Value != null;
        }

        public virtual bool ShouldSerializeValues()
        {
            return Values != null;
        }

        [JsonIgnore]
        [XmlAttribute("actual_value")]
        public string actual_value { get; set; }

        public virtual bool ShouldSerializeactual_value()
        {
            // With Value "12", an actual_value of "Red" is written, while "12" or an empty string
            // is left out.
            return !string.IsNullOrEmpty(actual_value) && actual_value != Value;
        }

        /// <summary>
        /// Used in cases where the value is a string and the option set is being used on the value for the integration.
        /// This value can be used to determine whether or not magento lookup options should be used in the destination.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public bool? LookupOptionLabel
        {
            get { return _lookupOptionLabel; }
        }

        [JsonIgnore]
        [XmlAttribute("lookup_option_label")]
        public string lookup_option_label
        {
            get
            {
                //to XML of whether the option is to be used for lookup purposes
                if (_lookupOptionLabel.HasValue)
                {
                    // bool.ToString gives "True" or "False", so an input of "true" is written back
                    // as "True".
                    return _lookupOptionLabel.Value.ToString();
                }
                else
                {
                    return null;
                }
            }
            set
            {
                //from XML as to whether the option is to be used for lookup purposes
                _lookupOptionLabel = null;

                if (value != null)
                {
                    bool t;
                    if (bool.TryParse(value, out t))
                    {
                        _lookupOptionLabel = t;
                    }
                }
            }
        }

        [JsonIgnore]
        [XmlIgnore]
        public bool? CaseSensitiveOptionLabelLookup
        {
            get { return _caseSensitiveOptionLabelLookup; }
        }

        [JsonIgnore]
        [XmlAttribute("case_sensitive_option_lookup")]
        public string case_sensitive_option_lookup
        {
            get
            {
                if (_caseSensitiveOptionLabelLookup.HasValue)
                {
                    return _caseSensitiveOptionLabelLookup.Value.ToString();
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // This has the same reset-then-parse rule as lookup_option_label: null or text
                // that does not parse leaves the flag unset.
                _caseSensitiveOptionLabelLookup = null;
                if (value != null)
                {
                    bool t;
                    if (bool.TryParse(value, out t))
                    {
                        _caseSensitiveOptionLabelLookup = t;
                    }
                }
            }
        }


        [JsonIgnore]
        [XmlIgnore]
        public bool? CreateNewOptionLabel
        {
            get
            {
                return _createNewOptionLabel;
            }
        }

        [JsonIgnore]
        [XmlAttribute("create_new_option_label")]
        public string create_new_option_label
        {
            get
            {
                if (_createNewOptionLabel.HasValue)
                {
                    return _createNewOptionLabel.Value.ToString();
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // This follows the same reset-then-parse rule: only text that bool.TryParse
                // accepts sets the flag.
                _createNewOptionLabel = null;
                if (value != null)
                {
                    bool t;
                    if (bool.TryParse(value, out t))
                    {
                        _createNewOptionLabel = t;
                    }
                }
            }
        }

        /// <summary>
        /// This is a plain string that only XML carries; it is not checked or used anywhere in this
        /// class.
        /// </summary>
        [JsonIgnore]
        [XmlAttribute("option_label_separator")]
        public string option_label_separator { get; set; }


    }
}
