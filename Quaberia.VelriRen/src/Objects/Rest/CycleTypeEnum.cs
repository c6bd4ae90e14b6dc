using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest
{
    /// <summary>
    /// Indicates the cycle based on the calendar vs. the Agreement.  
    /// </summary>
    public enum CycleTypeEnum
    {
        /// <summary>
        /// Whether cycles follow the calendar or the agreement.
        /// </summary>
        CalendarYear,
        ContractYear
    }
}
