using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest
{
    /// <summary>
    /// Default billable option to apply teamMember's time entries
    /// </summary>
    public enum BillTimeEnum
    {
        /// <summary>
        /// Default billing option for a member's time entries.
        /// </summary>
        Billable,
        DoNotBill,
        NoCharge,
        NoDefault
    }
}
