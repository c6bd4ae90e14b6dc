/*
 * Entity type lookup record holding a name and a code.
 */
namespace Quaberia.VelriRen.Objects.Rest {
    using Quaberia.VelriRen.Objects.Rest.Attributes;

    [RestApiResource("/company/entityTypes")]
    public class EntityType : BaseVelriRenRestObject {

        public string name { get; set; }

        public string code { get; set; }
    }
}
