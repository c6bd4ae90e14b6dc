using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest
{
    /// <summary>
    /// Indicates the cycle used to determine when hours are reset to zero.  The calendar year is the typical option used.  Contract year means that the hours are reset based on the contract year, which may or may not coincide with the calendar year.
    /// </summary>
    public enum InvoicingCycleEnum
    {
        /// <summary>
        /// When hours reset to zero: by calendar year or by contract year.
        /// </summary>
        CalendarYear,
        ContractYear
    }
}
