/*
 * Billing status lookup record with a name, sort order and several nullable state flags.
 */
namespace Quaberia.VelriRen.Objects.Rest {
    using Quaberia.VelriRen.Objects.Rest.Attributes;

    /// <summary>
    /// This base URL has no leading slash, unlike most resources in this namespace.
    /// </summary>
    [RestApiResource("finance/billingStatuses")]
    public class BillingStatus : BaseVelriRenRestObject{

        public string name { get; set; }

        /// <summary>
        /// sortOrder is nullable, so a status without a set order stays null instead of 0.
        /// </summary>
        public int? sortOrder { get; set; }

        public bool? defaultFlag { get; set; }

        public bool? closedFlag { get; set; }

        public bool? inactiveFlag { get; set; }

        public bool? sentFlag { get; set; }
    }
}
