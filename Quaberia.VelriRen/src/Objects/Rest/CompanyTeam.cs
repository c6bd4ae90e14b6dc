/*
 * Links a contact or member to a company with a team role, location and business unit.
 */
namespace Quaberia.VelriRen.Objects.Rest {
    using Quaberia.VelriRen.Objects.Rest.Attributes;
    using Quaberia.VelriRen.Objects.Rest.References;

    /// <summary>
    /// The base URL holds an {id} placeholder, so the path is a template that needs a company id
    /// before it forms a usable URL.
    /// </summary>
    [RestApiResource("/company/companies/{id}/teams")]
    public class CompanyTeam : BaseVelriRenRestObject {

        public CompanyReference company { get; set; }

        public BaseReference teamRole { get; set; }

        public int? locationId { get; set; }

        public int? businessUnitId { get; set; }

        public ContactReference contact { get; set; }

        public MemberReference member { get; set; }

        /// <summary>
        /// The role flags are marked ReadOnly, so the documented exclusion from inserts and updates
        /// applies to them.
        /// </summary>
        [ReadOnly]
        public bool? accountManagerFlag { get; set; }

        [ReadOnly]
        public bool? techFlag { get; set; }

        [ReadOnly]
        public bool? salesFlag { get; set; }
    }
}
