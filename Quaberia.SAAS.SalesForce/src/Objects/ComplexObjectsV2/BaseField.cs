/*
 * Base shapes for fields read from the upload XML. Every field carries Name and Value as
 * attributes, and settable fields add an Operation that is held as a nullable enum and mirrored to
 * and from text through OperationString.
 */
using System;
using System.Xml.Serialization;

namespace Quaberia.SAAS.SalesForce.Objects.ComplexObjectsV2
{
      public abstract class BaseField
      {
            [XmlAttribute]
            public string Name { get; set; }

            [XmlAttribute]
            public string Value { get; set; }

      }

      /// <summary>
      /// Fields are used to both read and write fields
      /// LookupFields are only used to read the value.
      /// </summary>
      public abstract class BaseSettableField : BaseField
      {
            [XmlAttribute("Operation")]
            public string OperationString
            {
                  get
                  {
                        return this.Operation?.ToString();
                  }
                  set
                  {
                        // Blank or unparseable text clears Operation instead of throwing.
                        // Enum.TryParse also accepts numeric text, even a number the enum doesn't
                        // define.
                        if (!string.IsNullOrWhiteSpace(value) && Enum.TryParse(value, ignoreCase: true, result: out ComplexUploadOperationEnum typeValue))
                        {
                              this.Operation = typeValue;
                        }
                        else
                        {
                              this.Operation = null;
                        }
                  }
            }

            [XmlIgnore]
            public ComplexUploadOperationEnum? Operation { get; set; }
      }
}
