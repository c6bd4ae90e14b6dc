using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest
{
    /// <summary>
    /// Indicates the method used to determine how the invoice is billed.  Actual means that the standard rate is used based on member level.  "Not To Exceed" means that the actual time/hours are billed up to a specified amount of hours.  Fixed Fee means that a set of hours is billed for a fixed amount regardless of the actual hours used.  Override means an overridden hourly rate is specified.
    /// </summary>
    public enum BillingMethodEnum
    {
        /// <summary>
        /// Invoice billing method; the summary explains how each value bills hours.
        /// </summary>
        ActualRates,
        FixedFee,
        NotToExceed,
        OverrideRate
    }
}
