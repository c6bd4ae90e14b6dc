using System;
using System.ComponentModel;
using System.Reflection;
using System.Xml.Serialization;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Peoplevox.Enums;


namespace Quaberia.SAAS.Peoplevox.Objects
{
    [Serializable]
    public abstract class BaseSearchClause
    {
        [XmlIgnore]
        [Browsable(false)]
        public bool? Filter { get; set; } // Allows the clauses to be reusable for transfer filters and adhoc report filters
        [XmlIgnore]
        public string Clause // Allows the clauses to be reusable for transfer filters and adhoc report filters
        {
            get
            {
                // A null Filter leaves the name bare, Filter true also leaves it bare, and Filter
                // false wraps it in square brackets. For example, Name becomes [Name].
                string fieldName = (Filter.HasValue ? (!Filter.Value ? "[" + Field.ToString() + "]" : Field.ToString()) : Field.ToString());
                string stringValue = (string)Value;
                // The comparison's Description is the format string, with {0} for the field and
                // {1} for the value. Unless Literal is set, the value is wrapped in double quotes.
                return string.Format(GetComparisonEnumDescription(), fieldName, Literal ? stringValue : "\"" + stringValue + "\"");
            }
        }
        public QuaberiaObject Field { get; set; }
        public bool Literal { get; set; }
        public OperatorEnum Operator { get; set; }
        public ComparisonEnum Comparison { get; set; }
        public QuaberiaObject Value { get; set; }

        /// <summary>
        /// The defaults are Equals, not literal, and empty Field and Value objects, so Clause can
        /// be built without further setup.
        /// </summary>
        public BaseSearchClause()
        {
            Field = new QuaberiaObject(default(QuaberiaObjectType), Field); // While this is not ideal calling with default parameters the large volume of existing mappings dictate we have to
            Literal = false;
            Comparison = ComparisonEnum.Equals;
            Value = new QuaberiaObject(default(QuaberiaObjectType)); // While this is not ideal calling with default parameters the large volume of existing mappings dictate we have to
        }

        private string GetComparisonEnumDescription() // https://stackoverflow.com/a/11226318
        {
            DescriptionAttribute[] attributes = (DescriptionAttribute[])typeof(ComparisonEnum).GetField(Comparison.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            // If the enum member has no Description, its name is used as the format, so the field
            // and value never appear in the output.
            return attributes != null && attributes.Length > 0 ? attributes[0].Description : Comparison.ToString();
        }
    }
}
