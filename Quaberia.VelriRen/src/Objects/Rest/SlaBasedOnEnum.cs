using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest
{
    /// <summary>
    /// Indicates how the SLA Response Cycles are interpreted  for resolution/response purposes.
    /// </summary>
    public enum SlaBasedOnEnum
    {
        /// <summary>
        /// How SLA response cycles are interpreted for response and resolution.
        /// </summary>
        AllHours,
        Customer,
        MyCalendar,
        Custom
    }
}
