using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Quaberia.Core.TypeConverters;
using WeltaFen.Objects;

namespace WeltaFen.Sage50.Objects
{
    /// <summary>
    /// A record exported by Export SDO Query: the chosen fields and their values as text.
    /// </summary>
    [Serializable]
    public class SdoExport : BaseObject
    {
        [XmlElement("Field")]
        public List<SdoExportField> Fields { get; set; }

        public SdoExport()
        {
            Fields = new List<SdoExportField>();
        }
    }

    [Serializable]
    public class SdoExportField
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlText]
        public string Value { get; set; }

        public SdoExportField()
        {
        }

        public SdoExportField(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }

    /// <summary>
    /// A condition of Export SDO Query: the record's field must hold this value.
    /// </summary>
    [Serializable]
    public class SdoWhereClause
    {
        [Description("The name of the field to compare.")]
        public string Field { get; set; }

        [Description("The value the field must hold.")]
        public string Value { get; set; }

        public override string ToString()
        {
            return string.Format("{0} = {1}", Field, Value);
        }
    }

    public class SdoWhereClauseTypeConverter : ListConverter<SdoWhereClause>
    {
        public SdoWhereClauseTypeConverter()
        {
            this.Label = "where clause";
        }
    }
}
