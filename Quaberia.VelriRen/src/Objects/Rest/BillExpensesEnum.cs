using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest
{
    /// <summary>
    /// default bill status to apply to this member's entries.
    /// </summary>
    public enum BillExpensesEnum
    {
        /// <summary>
        /// Default billing option for a member's expenses.
        /// </summary>
        Billable,
        DoNotBill,
        NoCharge,
        NoDefault
    }
}
