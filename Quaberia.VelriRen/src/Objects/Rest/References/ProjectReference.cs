/*
 * Points to a project, with a typed Project record slot.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class ProjectReference : BaseFetchableReference<Project> { }
}
