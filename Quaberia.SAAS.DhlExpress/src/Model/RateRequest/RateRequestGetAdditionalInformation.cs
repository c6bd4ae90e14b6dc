using Newtonsoft.Json;


namespace Quaberia.SAAS.DhlExpress.Model.RateRequest
{
    /// <summary>
    /// Asks for extra rule information in a rate response. TypeCode picks which set is returned and
    /// IsRequested turns it on.
    /// </summary>
    public class RateRequestGetAdditionalInformation
    {
        /// <summary>
        /// allValueAddedServices: It returns the service RuleGroup(s) for all services.
        /// allValueAddedServicesAndRuleGroups: It returns all required and optional RuleGroups and compliant sets for all services.
        /// </summary>
        [JsonProperty("typeCode")]
        public RateRequestGetAdditionalInformationTypeCodeEnum? TypeCode { get; set; }

        /// <summary>
        /// true: Request information.
        /// </summary>
        [JsonProperty("isRequested")]
        public bool? IsRequested { get; set; }

        /// <summary>
        /// Starts at 1, so a default of 0 matches no member; the property is nullable for that
        /// reason.
        /// </summary>
        public enum RateRequestGetAdditionalInformationTypeCodeEnum
        {
            allValueAddedServices = 1,
            allValueAddedServicesAndRuleGroups = 2,
        }
    }
}
