/*
 * Invoice delivery method record with a name and flags for default, email and integration
 * delivery.
 */
namespace Quaberia.VelriRen.Objects.Rest {
    using Quaberia.VelriRen.Objects.Rest.Attributes;

    [RestApiResource("/finance/deliveryMethods")]
    public class DeliveryMethod : BaseVelriRenRestObject {

        public string name { get; set; }

        public bool? defaultFlag { get; set; }

        public bool? emailFlag { get; set; }

        public bool? integrationEmailFlag { get; set; }

        public bool? integrationPrintFlag { get; set; }

        public bool? integrationActiveFlag { get; set; }
    }
}
