using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest
{
    /// <summary>
    /// This value determines how the labor rate is calculataed for determining the amount of commission.  Actual means each time entry is separately evaluated for its individual actual labor rate (from the Agreement schedule).  Hourly means all hours are simply multiplied by the standard commission rate.  This field is specific to Overage commission plans.
    /// </summary>
    public enum EmployeeCompRateEnum
    {
        /// <summary>
        /// Labor rate basis for overage commission: each entry's actual rate or the standard rate.
        /// </summary>
        Actual,
        Hourly
    }
}
