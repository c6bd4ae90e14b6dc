using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest
{
    /// <summary>
    /// Indicates what cycle is used to determine the amounts are reset.
    /// </summary>
    public enum ApplicationCycleEnum
    {
        /// <summary>
        /// Reset cycle, either contract-based or calendar-based, or one time only.
        /// </summary>
        Contract2Weeks,
        Contract4Weeks,
        ContractYear,
        CalendarMonth,
        CalendarQuarter,
        CalendarWeek,
        ContractQuarter,
        CalendarYear,
        OneTimeOnly
    }
}
