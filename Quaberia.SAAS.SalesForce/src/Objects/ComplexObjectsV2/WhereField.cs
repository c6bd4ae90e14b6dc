/*
 * Models one filter condition: an inherited name and value, an optional comparison, and optional
 * picklist settings. The nullable enum and bool properties are hidden from XmlSerializer and
 * written and read through string shadow properties that turn bad text into null instead of
 * throwing. Equality and hashing use the name, the comparison and the effective value from
 * GetValue.
 */
using System;
using System.Xml.Serialization;
using Quaberia.SAAS.SalesForce.Interfaces;

namespace Quaberia.SAAS.SalesForce.Objects.ComplexObjectsV2
{
    public class WhereField : BaseField, IPicklistField
    {
        /// <summary>
        /// Used for XML Serialization and Deserialization
        /// </summary>
        [XmlAttribute("Comparison")]
        public string ComparisonString
        {
            get { return Comparison?.ToString(); }
            set
            {
                // Parsing ignores case. Empty, whitespace or unrecognised text clears Comparison
                // to null. Enum.TryParse also accepts numeric strings, so "7" parses even when no
                // member has that value.
                if (!string.IsNullOrWhiteSpace(value) && Enum.TryParse<ComparisonEnum>(value, true, out ComparisonEnum comparisonEnum))
                    Comparison = comparisonEnum;
                else
                    Comparison = null;
            }
        }
        [XmlIgnore]
        public ComparisonEnum? Comparison { get; set; }

        /// <summary>
        /// Used for XML Serialization and Deserialization
        /// </summary>
        [XmlAttribute("PicklistValueMatching")]
        public string PicklistValueMatchingString
        {
            get { return PicklistValueMatching?.ToString(); }
            set
            {
                if (!string.IsNullOrWhiteSpace(value) && Enum.TryParse<PicklistValueMatchingEnum>(value, true, out PicklistValueMatchingEnum comparisonEnum))
                    PicklistValueMatching = comparisonEnum;
                else
                    PicklistValueMatching = null;
            }
        }
        [XmlIgnore]
        public PicklistValueMatchingEnum? PicklistValueMatching { get; set; }

        /// <summary>
        /// Used for XML Serialization and Deserialization
        /// </summary>
        [XmlAttribute("PicklistValueCaseSensitive")]
        public string PicklistValueCaseSensitiveString
        {
            get { return PicklistValueCaseSensitive?.ToString(); }
            set
            {
                // bool.TryParse accepts only "true" or "false" in any case, so "yes" or "1" stores
                // null.
                if (!string.IsNullOrWhiteSpace(value) && bool.TryParse(value, out bool boolVal))
                    PicklistValueCaseSensitive = boolVal;
                else
                    PicklistValueCaseSensitive = null;
            }
        }
        [XmlIgnore]
        public bool? PicklistValueCaseSensitive { get; set; }


        [XmlIgnore]
        public string PicklistValue { get; set; }

        /// <summary>
        /// A non-null PicklistValue, even an empty one, takes priority over the inherited Value.
        /// </summary>
        public string GetValue()
        {
            if (PicklistValue != null)
                return PicklistValue;

            return Value;
        }

        /// <summary>
        /// XmlSerializer calls ShouldSerialize methods by naming convention and leaves the
        /// attribute out when they return false.
        /// </summary>
        public virtual bool ShouldSerializePicklistValueMatchingString()
        {
            return PicklistValueMatchingString != null;
        }

        public virtual bool ShouldSerializePicklistValueCaseSensitiveString()
        {
            return PicklistValueCaseSensitive != null;
        }

        public override bool Equals(object obj)
        {
            if (obj is WhereField whereField)
            {
                // PicklistValueMatching and PicklistValueCaseSensitive take no part in equality.
                // String == is ordinal, so "A" and "a" differ.
                return whereField.Name == Name && whereField.Comparison == Comparison && whereField.GetValue() == GetValue();
            }

            return false;
        }

        public override int GetHashCode()
        {
            // A null Name hashes like an empty string, and a null part is skipped, which keeps
            // hashing consistent with Equals. The multiply-and-add wraps on overflow in the
            // default unchecked context.
            int hash = (Name ?? string.Empty).GetHashCode();

            if (Comparison != null)
                hash = (hash * 31) + Comparison.GetHashCode();

            var value = GetValue();
            if (value != null)
                hash = (hash * 31) + value.GetHashCode();

            return hash;
        }
    }
}
