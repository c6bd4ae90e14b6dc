using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest
{
    /// <summary>
    /// Bill this adjustment.
    /// </summary>
    public enum BillableOptionEnum
    {
        /// <summary>
        /// Billing option for an adjustment.
        /// </summary>
        Billable,
        DoNotBill,
        NoCharge,
        NoDefault
    }
}
