/*
 * Describes a writable field from the upload XML, adding truncation and picklist-matching
 * settings, each kept as a nullable value with a string twin for XML. A picklist value held only
 * in memory takes precedence over the raw Value through GetValue. Equality and hashing both go
 * through GetValue, so two fields compare by Name and that preferred value.
 */
namespace Quaberia.SAAS.SalesForce.Objects.ComplexObjectsV2
{
      using System;
      using Quaberia.SAAS.SalesForce.Interfaces;
      using System.Xml.Serialization;

      /// <summary>
      /// Fields are used to both read and write fields
      /// </summary>
      public class Field : BaseSettableField, IPicklistField
      {
            [XmlAttribute("Truncation")]
            public string TruncationString
            {
                  get
                  {
                        return this.Truncation?.ToString();
                  }
                  set
                  {
                        // Blank or unparseable text leaves Truncation null. The getter then
                        // returns null, and XmlSerializer omits a null attribute.
                        if (!string.IsNullOrWhiteSpace(value) && Enum.TryParse(value, ignoreCase: true, result: out TruncationEnum typeValue))
                        {
                              this.Truncation = typeValue;
                        }
                        else
                        {
                              this.Truncation = null;
                        }
                  }
            }

            [XmlIgnore]
            public TruncationEnum? Truncation { get; set; }

            [XmlAttribute("PicklistValueMatching")]
            public string PicklistValueMatchingString
            {
                  get
                  {
                        return this.PicklistValueMatching?.ToString();
                  }
                  set
                  {
                        if (!string.IsNullOrWhiteSpace(value) && Enum.TryParse(value, ignoreCase: true, result: out PicklistValueMatchingEnum typeValue))
                        {
                              this.PicklistValueMatching = typeValue;
                        }
                        else
                        {
                              this.PicklistValueMatching = null;
                        }
                  }
            }

            [XmlIgnore]
            public PicklistValueMatchingEnum? PicklistValueMatching { get; set; }

            [XmlAttribute("PicklistValueCaseSensitive")]
            public string PicklistValueCaseSensitiveString
            {
                  get
                  {
                        return this.PicklistValueCaseSensitive?.ToString();
                  }
                  set
                  {
                        // bool.TryParse ignores case, so 'TRUE' and 'false' both parse, and
                        // anything else leaves the setting null. The getter writes back 'True' or
                        // 'False'.
                        if (!string.IsNullOrWhiteSpace(value) && bool.TryParse(value, out bool typeValue))
                        {
                              this.PicklistValueCaseSensitive = typeValue;
                        }
                        else
                        {
                              this.PicklistValueCaseSensitive = null;
                        }
                  }
            }

            [XmlIgnore]
            public bool? PicklistValueCaseSensitive { get; set; }

            [XmlIgnore]
            public string PicklistValue { get; set; }

            /// <summary>
            /// Returns PicklistValue when it is set, otherwise Value. For example, Value 'open'
            /// with PicklistValue 'Open' gives 'Open'.
            /// </summary>
            public string GetValue()
            {
                  if (this.PicklistValue != null)
                        return this.PicklistValue;

                  return this.Value;
            }

            //Name and value should match
            public override bool Equals(object obj)
            {
                  var asField = obj as Field;

                  if (asField == null)
                        return false;

                  // String == is ordinal, so names or values that differ only in case make
                  // different fields.
                  return asField.Name == this.Name && asField.GetValue() == this.GetValue(); 
            }

            public override int GetHashCode()
            {
                  // Starts from the name's hash, using empty text for a null name, and folds in
                  // the preferred value's hash with a multiplier of 31. It uses the same members
                  // as Equals, so equal fields hash alike.
                  int hashcode = (this.Name ?? string.Empty).GetHashCode();

                  var value = this.GetValue();

                  if (value != null)
                        hashcode = hashcode * 31 + value.GetHashCode();

                  return hashcode;
            }
      }
}
