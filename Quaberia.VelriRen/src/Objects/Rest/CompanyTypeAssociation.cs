/*
 * Associates one company type with one company, each held as a reference object.
 */
namespace Quaberia.VelriRen.Objects.Rest {
    using Quaberia.VelriRen.Objects.Rest.Attributes;
    using Quaberia.VelriRen.Objects.Rest.References;

    [RestApiResource("/company/companyTypeAssociations")]
    public class CompanyTypeAssociation : BaseVelriRenRestObject {

        public CompanyTypeReference type { get; set; }

        public CompanyReference company { get; set; }

    }
}
