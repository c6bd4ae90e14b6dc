using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest
{
    /// <summary>
    /// Default bill status to apply to this member's entries.
    /// </summary>
    public enum BillProductsEnum
    {
        /// <summary>
        /// Default billing option for a member's products.
        /// </summary>
        Billable,
        DoNotBill,
        NoCharge,
        NoDefault
    }
}
