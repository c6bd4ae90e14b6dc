/*
 * Base for tiles that show a number against an optional target. Subclasses set Value through the
 * protected setter and can use StringToDouble to turn query text into a number. The display
 * properties format Value and Target in k/m form and derive a whole-number percentage. Only Target
 * is serialised.
 */
using System;
using System.Xml.Serialization;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Extensions;
using Quaberia.Dashboards.Core.UI;

namespace Quaberia.Dashboards.Core.Objects
{
    [DashboardElementEditor(typeof(NumericDashboardElementEditor))]
    public abstract class NumericDashboardElement : BaseDashboardElement
    {
        /// <summary>
        /// Not serialised, so after loading it is 0 until recalculated.
        /// </summary>
        [XmlIgnore]
        public double Value { get; protected set; }
        public double? Target { get; set; }

        public NumericDashboardElement()
        {
            Value = 0;
            Target = null;
        }

        [XmlIgnore]
        public override string FormattedValue => Value.ToKiloFormat();

        [XmlIgnore]
        public string FormattedTarget => Target.HasValue ? Target.Value.ToKiloFormat() : string.Empty;

        /// <summary>
        /// Truncated toward zero, e.g. 45 of 60 gives 75 and 2 of 3 gives 66. A zero target gives 0
        /// and no target gives null.
        /// </summary>
        [XmlIgnore]
        public int? Percentage => Target.HasValue ? (Target.Value != 0 ? (int)((Value / Target.Value) * 100) : 0) : (int?)null;

        protected double StringToDouble(string value)
        {
            // Null or empty text counts as 0. Text that does not parse in the current culture
            // throws, with that text in the message.
            if (string.IsNullOrEmpty(value))
            {
                return 0;
            }

            const string ERROR_MESSAGE = "The query returned '{0}', which could not be interpreted as a number.";

            if (double.TryParse(value, out double result))
            {
                return result;
            }
            else
            {
                throw new Exception(string.Format(ERROR_MESSAGE, value));
            }
        }
    }
}
