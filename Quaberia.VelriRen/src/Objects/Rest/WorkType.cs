/*
 * Work type resource tagged with the /time/workTypes path. It holds accrual, billing and rate
 * types as strings, rate and cost multiplier, hour bounds, rounding and several flags. Every value
 * field is nullable, so an unset field stays null rather than zero or false.
 */
using Quaberia.VelriRen.Objects.Rest.References;

namespace Quaberia.VelriRen.Objects.Rest
{
    [RestApiResource("/time/workTypes")]
    public class WorkType : BaseVelriRenRestObject
    {
        public string accrualType { get; set; }
        public bool? activityDefaultFlag { get; set; }
        public bool? addAllAgreementExclusions { get; set; }
        public string billTime { get; set; }
        public double? costMultiplier { get; set; }
        /// <summary>
        /// Typed as the base rest object itself, while integrationXRef below is a plain string.
        /// </summary>
        public BaseVelriRenRestObject externalIntegrationXRef { get; set; }
        public double? hoursMax { get; set; }
        public double? hoursMin { get; set; }
        public bool? inactiveFlag { get; set; }
        public string integrationXRef { get; set; }
        public string name { get; set; }
        public bool? overallDefaultFlag { get; set; }
        public double? rate { get; set; }
        public string rateType { get; set; }
        public double? roundBillHoursTo { get; set; }
        public bool? utilizationFlag { get; set; }
    }
}
