/*
 * Holds one field and its value, read from and written to XML attributes, with optional settings
 * for trimming, picklist matching and case matching. Each enum setting has a typed property that
 * the serializer ignores and a string twin that it reads and writes. The string setters match
 * case-insensitively and fall back to NotValid, and the ShouldSerialize methods drop an attribute
 * while its setting is unset. Equality and hashing use name, value, API name, picklist match type
 * and trim type, so fields can be compared or kept in hash sets.
 */
using System;
using System.Xml.Serialization;

namespace Quaberia.SAAS.SalesForce.Objects.ComplexObjects
{
    public class Field
    {
        #region Types
        /// <summary>
        /// NotValid is the first member, so it is the default. It also stands for "no trim option
        /// given", and any attribute text that is not recognised maps to it.
        /// </summary>
        public enum TrimTypeEnum
        {
            NotValid,
            TrimLeft,
            TrimRight
        }

        /// <summary>
        /// NotValid is the default and the fallback for blank or unknown attribute text, the same
        /// as in TrimTypeEnum.
        /// </summary>
        public enum PicklistMatchTypeEnum
        {
            NotValid,
            ApiName,
            Value,
            ApiNameThenValue,
            ValueThenApiName
        }
        #endregion

        #region Private Members
        private TrimTypeEnum _trimType;
        private PicklistMatchTypeEnum _picklistMatchType;
        /// <summary>
        /// Holds only "True", "False" or null, because the CaseMatching setter rewrites any input
        /// into one of these.
        /// </summary>
        private string _caseMatching;
        #endregion

        #region Public Members
        [XmlIgnore]
        public TrimTypeEnum TrimType
        {
            get
            {
                return _trimType;
            }

            set
            {
                _trimType = value;
            }
        }

        /// <summary>
        /// The serializer-facing form of TrimType. Reading gives the enum name, e.g. "TrimLeft".
        /// Writing lowercases the input first, so "TRIMLEFT" and "trimleft" both give TrimLeft,
        /// while "Trim", blank or null give NotValid.
        /// </summary>
        [XmlAttribute("TrimType")]
        public string TrimTypeString
        {
            get
            {
                return _trimType.ToString();
            }

            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    switch (value.ToLower())
                    {
                        case "trimleft":
                            _trimType = TrimTypeEnum.TrimLeft;
                            break;

                        case "trimright":
                            _trimType = TrimTypeEnum.TrimRight;
                            break;

                        default:
                            _trimType = TrimTypeEnum.NotValid;
                            break;
                    }
                }
                else
                    _trimType = TrimTypeEnum.NotValid;
            }
        }

        /// <summary>
        /// XmlSerializer finds this method by its name. Returning false while the setting is
        /// NotValid leaves the TrimType attribute out.
        /// </summary>
        public bool ShouldSerializeTrimTypeString()
        {
            return _trimType != TrimTypeEnum.NotValid;
        }

        [XmlIgnore]
        public PicklistMatchTypeEnum PicklistMatchType
        {
            get
            {
                return _picklistMatchType;
            }

            set
            {
                _picklistMatchType = value;
            }
        }

        /// <summary>
        /// The serializer finds this by its name. The ApiName attribute is written only while a
        /// picklist match type is set, so an ApiName with PicklistMatchType NotValid is not written
        /// out.
        /// </summary>
        public bool ShouldSerializeApiName()
        {
            return _picklistMatchType != PicklistMatchTypeEnum.NotValid;
        }

        public bool ShouldSerializePicklistMatchTypeString()
        {
            return _picklistMatchType != PicklistMatchTypeEnum.NotValid;
        }

        [XmlAttribute("ApiName")]
        public string ApiName { get; set; }

        /// <summary>
        /// Matches the four named modes case-insensitively, e.g. "valueThenApiName" gives
        /// ValueThenApiName. Any other text, blank or null gives NotValid.
        /// </summary>
        [XmlAttribute("PicklistMatchType")]
        public string PicklistMatchTypeString
        {
            get
            {
                return _picklistMatchType.ToString();
            }

            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    switch (value.ToLower())
                    {
                        case "value":
                            _picklistMatchType = PicklistMatchTypeEnum.Value;
                            break;

                        case "apinamethenvalue":
                            _picklistMatchType = PicklistMatchTypeEnum.ApiNameThenValue;
                            break;

                        case "valuethenapiname":
                            _picklistMatchType = PicklistMatchTypeEnum.ValueThenApiName;
                            break;

                        case "apiname":
                            _picklistMatchType = PicklistMatchTypeEnum.ApiName;
                            break;

                        default:
                            _picklistMatchType = PicklistMatchTypeEnum.NotValid;
                            break;
                    }
                }
                else
                    _picklistMatchType = PicklistMatchTypeEnum.NotValid;
            }
        }

        /// <summary>
        /// Kept as text rather than bool, so a missing or unparsable attribute stays distinct from
        /// false. bool.TryParse accepts true and false in any letter case, and the setter stores
        /// the result as "True" or "False". For example, "TRUE" becomes "True" and "yes" becomes
        /// null.
        /// </summary>
        [XmlAttribute("MatchCase")]
        public string CaseMatching
        {
            get
            {
                return _caseMatching;
            }

            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    bool Result;
                    if (bool.TryParse(value, out Result))
                        _caseMatching = Result.ToString();
                    else
                        _caseMatching = null;
                }
                else
                    _caseMatching = null;
            }
        }

        /// <summary>
        /// Virtual, so a subclass can change when MatchCase is written. By default the attribute is
        /// left out while unset.
        /// </summary>
        public virtual bool ShouldSerializeCaseMatching()
        {
            return _caseMatching != null;
        }

        /// <summary>
        /// A read-only typed view of CaseMatching: null means no case preference was given,
        /// otherwise it is the parsed flag.
        /// </summary>
        [XmlIgnore]
        public bool? MatchCase
        {
            get
            {
                if (_caseMatching != null)
                {
                    bool Result;
                    if (bool.TryParse(_caseMatching, out Result))
                        return Result;
                }

                return null;
            }
        }

        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlAttribute("Value")]
        public string Value { get; set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// Compares only name, value, API name, picklist match type and trim type. CaseMatching
        /// plays no part, so two fields that differ only in MatchCase are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is Field)
            {
                Field X = obj as Field;
                return X.Name == Name &&
                       X.Value == Value &&
                       X.ApiName == ApiName &&
                       X.PicklistMatchType == PicklistMatchType &&
                       X.TrimType == TrimType;
            }

            return false;
        }

        /// <summary>
        /// Adds up the hashes of the same five parts that Equals compares, treating null strings as
        /// empty, so equal fields always hash alike. Because addition ignores order, swapping Name
        /// and Value gives the same hash; that only adds collisions.
        /// </summary>
        public override int GetHashCode()
        {
            return (Name ?? string.Empty).GetHashCode() +
                   (Value ?? string.Empty).GetHashCode() +
                   (ApiName ?? string.Empty).GetHashCode() +
                   PicklistMatchType.GetHashCode() +
                   TrimType.GetHashCode();
        }
        #endregion
    }
}
