/*
 * Describes one lookup condition: a field name, a comparison, and a value that is either a literal
 * or the name of a field in the record being processed. GetLookupValue resolves that value for a
 * given record, and ToString summarises the condition for display.
 */
using System;
using System.ComponentModel;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Workbooks.Enums;
using Quaberia.SAAS.Workbooks.Extensions;

namespace Quaberia.SAAS.Workbooks.Objects
{
    [Serializable]
    public class LookupFieldSetting
    {
        public QuaberiaObject Name { get; set; } = new QuaberiaObject(QuaberiaObjectType.StaticValue);

        public QuaberiaObject Value { get; set; } = new QuaberiaObject(QuaberiaObjectType.StaticValue);

        public ComparisonType Operator { get; set; } = ComparisonType.Equals;

        [DisplayName("Type")]
        public LookupValueType ValueType { get; set; } = LookupValueType.Value;

        public string GetLookupValue(WorkbooksRecord record)
        {
            // With no record, or with type Value, the literal is returned as it stands. With type
            // Field, Value names a source field, and null comes back if the record lacks that
            // field.
            if (record != null && ValueType == LookupValueType.Field)
            {
                return record.Fields[Value]?.Value;
            }
            else
            {
                return Value;
            }
        }

        public override string ToString()
        {
            // Literal values appear in quotes and field references in braces. For example, Name
            // email with a field-type Value contact gives "Lookup where email <operator>
            // {contact}".
            if (!String.IsNullOrEmpty(Name) && !String.IsNullOrEmpty(Value) && ValueType == LookupValueType.Value)
            {
                return $"Lookup where {Name} {Operator.GetComparisonOperator()} '{Value}'";
            }
            else if (!String.IsNullOrEmpty(Name) && !String.IsNullOrEmpty(Value))
            {
                return $"Lookup where {Name} {Operator.GetComparisonOperator()} {{{Value}}}";
            }
            else if (!String.IsNullOrEmpty(Name))
            {
                return $"Lookup to {Name}";
            }
            else
            {
                return $"Lookup Field";
            }
        }
    }
}
