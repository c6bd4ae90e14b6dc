using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest
{
    /// <summary>
    /// default bill status to apply to this member's entries.
    /// </summary>
    public enum BillingTypeEnum
    {
        /// <summary>
        /// Default bill status for a member's entries.
        /// </summary>
        Billable,
        DoNotBill,
        NoCharge,
        NoDefault
    }
}
