/*
 * Points to a work role, typed to the WorkRole resource.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class WorkRoleReference : BaseFetchableReference<WorkRole> { }
}
