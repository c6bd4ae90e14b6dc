/*
 * Billing terms record holding a name, a default flag, a number of days until payment is due and a
 * cross-reference string.
 */
namespace Quaberia.VelriRen.Objects.Rest {
    using Quaberia.VelriRen.Objects.Rest.Attributes;

    [RestApiResource("/finance/billingTerms")]
    public class BillingTerms : BaseVelriRenRestObject {

        public string name { get; set; }

        public bool? defaultFlag { get; set; }

        /// <summary>
        /// Nullable, so null means unset rather than due immediately.
        /// </summary>
        public int? dueDays { get; set; }

        public string termsXref { get; set; }
    }
}
