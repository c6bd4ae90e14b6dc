/*
 * Names a company ownership type served by /company/ownershipTypes.
 */
using Newtonsoft.Json;

namespace Quaberia.VelriRen.Objects.Rest
{
    [RestApiResource("/company/ownershipTypes")]
    public class OwnershipType : BaseVelriRenRestObject
    {
        public string name { get; set; }
    }
}
