/*
 * Describes one filter condition on a field named by an enum member, with a comparison operation
 * and one or two boundary values. The numeric field id is the enum's underlying value, and
 * ToString produces a readable sentence. A list converter labels these items "filter".
 */
using System;
using System.ComponentModel;
using Quaberia.Core.Objects;
using Quaberia.Core.TypeConverters;

namespace Quaberia.ERP.Sage50USV2023_0.Objects.COM
{
    public class ComExportFilter<F> where F : Enum
    {
        public F Field { get; set; }

        [Browsable(false)]
        public Int16 FieldId => Convert.ToInt16(Field);

        public FilterOperationEnum Operation { get; set; }

        [DisplayName("Value From")]
        public QuaberiaObject ValueFrom { get; set; }

        [DisplayName("Value To")]
        public QuaberiaObject ValueTo { get; set; }

        public override string ToString()
        {
            // Range shows both bounds, the other named operations show only ValueFrom, and any
            // other operation prints just the field and operation names.
            switch (Operation)
            {
                case FilterOperationEnum.Range:
                    return $"{Field} is between '{ValueFrom}' and '{ValueTo}'";
                case FilterOperationEnum.EqualTo:
                    return $"{Field} equals '{ValueFrom}'";
                case FilterOperationEnum.NotEqualTo:
                    return $"{Field} does not equal '{ValueFrom}'";
                case FilterOperationEnum.Mask:
                    return $"{Field} mask '{ValueFrom}'";
                default:
                    return $"{Field} {Operation}";
            }
        }
    }

    [Serializable]
    public class ComExportFilterListConverter<F> : ListConverter<ComExportFilter<F>> where F : Enum
    {
        public ComExportFilterListConverter()
        {
            Label = "filter";
        }
    }
}
