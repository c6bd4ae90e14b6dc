/*
 * Company type lookup record with a name plus default and vendor flags.
 */
namespace Quaberia.VelriRen.Objects.Rest {
    using Quaberia.VelriRen.Objects.Rest.Attributes;

    [RestApiResource("/company/companies/types")]
    public class CompanyType : BaseVelriRenRestObject {

        public string name { get; set; }

        public bool? defaultFlag { get; set; }

        public bool? vendorFlag { get; set; }

    }
}
