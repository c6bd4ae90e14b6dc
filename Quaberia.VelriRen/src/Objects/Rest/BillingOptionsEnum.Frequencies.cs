/*
 * Eight billing frequencies declared alphabetically; their numeric values are 0 to 7 in that
 * order, so inserting a member shifts the later values.
 */
using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest
{
    /// <summary>
    /// Indicates billing frequency
    /// </summary>
    public enum BillingOptionsEnum
    {
        BiMonthly,
        BiWeekly,
        Monthly,
        NotRecurring,
        Quarterly,
        SemiAnnual,
        Weekly,
        Yearly
    }
}
