/*
 * Resolves the QuaberiaObject in CalculateValue and keeps the text so FormattedValue can show it
 * later. CalculateValue must run first; before that the tile shows an empty string. Value is a
 * public property, so it is serialised with the tile, while the calculated text is not.
 */
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Extensions;
using Quaberia.Dashboards.Core.UI;

namespace Quaberia.Dashboards.Core.Objects
{
    /// <summary>
    /// A tile showing a QuaberiaObject value; numeric results are shortened, other text is shown
    /// unchanged.
    /// </summary>
    [DashboardElementName("Custom Value")]
    [DashboardElementEditor(typeof(QuaberiaObjectDashboardElementEditor))]
    public class QuaberiaObjectDashboardElement: BaseDashboardElement
    {
        public QuaberiaObject Value { get; set; }

        /// <summary>
        /// Holds only the result of the last calculation.
        /// </summary>
        private string _calculatedValue;

        public QuaberiaObjectDashboardElement()
        {
            Value = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            _calculatedValue = string.Empty;
        }

        public override string FormattedValue
        {
            get
            {
                // Text that parses as a number in the current culture is shortened, e.g. "2500000"
                // shows as "2.5m". Any other text is returned as is.
                if (double.TryParse(_calculatedValue, out double result))
                {
                    return ((double)result).ToKiloFormat();
                }
                else
                {
                    return _calculatedValue;
                }
            }
        }

        public override ResultCode CalculateValue(Quaberia.Core.Task parentTask, ILog log, bool taskDebugLoggingEnabled)
        {
            // A null Value gives empty text. The three flags passed to GetObjectValue are fixed
            // here, and Success is returned whenever that call does not throw.
            _calculatedValue = Value != null ?
                Quaberia.Core.Helpers.QuaberiaObjectHelper.GetObjectValue(Value, true, true, false) :
                string.Empty;

            return ResultCode.Success;
        }
    }
}
