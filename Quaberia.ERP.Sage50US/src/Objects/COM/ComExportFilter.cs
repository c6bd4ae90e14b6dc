/*
 * Describes one filter on an enum-typed field: the field, an operation, and one or two values. It
 * can render itself as readable text. A generic list converter labelled "filter" is declared for
 * lists of these filters.
 */
using System;
using System.ComponentModel;
using Quaberia.Core.Objects;
using Quaberia.Core.TypeConverters;

namespace Quaberia.ERP.Sage50US.Objects.COM
{
    public class ComExportFilter<F> where F : System.Enum
    {
        public F Field { get; set; }

        /// <summary>
        /// This is hidden from property browsers because it is derived from Field. Convert.ToInt16
        /// takes the enum's underlying value and throws if that value is outside the short range.
        /// </summary>
        [Browsable(false)]
        public short FieldId
        {
            get { return Convert.ToInt16(this.Field); }
        }

        public FilterOperationEnum Operation { get; set; }

        [DisplayName("Value From")]
        public QuaberiaObject ValueFrom { get; set; }

        [DisplayName("Value To")]
        public QuaberiaObject ValueTo { get; set; }

        /// <summary>
        /// Only Range uses ValueTo; for example, it gives "Amount is between '1' and '5'". Any
        /// operation not listed here prints the field and the operation name.
        /// </summary>
        public override string ToString()
        {
            switch (this.Operation)
            {
                case FilterOperationEnum.Range:
                    return string.Format("{0} is between '{1}' and '{2}'", this.Field, this.ValueFrom, this.ValueTo);
                case FilterOperationEnum.EqualTo:
                    return string.Format("{0} equals '{1}'", this.Field, this.ValueFrom);
                case FilterOperationEnum.NotEqualTo:
                    return string.Format("{0} does not equal '{1}'", this.Field, this.ValueFrom);
                case FilterOperationEnum.Mask:
                    return string.Format("{0} mask '{1}'", this.Field, this.ValueFrom);
                default:
                    return string.Format("{0} {1}", this.Field, this.Operation);
            }
        }
    }

    /// <summary>
    /// The constructor only sets Label to "filter" and keeps everything else from ListConverter.
    /// </summary>
    [Serializable]
    public class ComExportFilterListConverter<F> : ListConverter<ComExportFilter<F>> where F : System.Enum
    {
        public ComExportFilterListConverter() : base()
        {
            this.Label = "filter";
        }
    }
}
