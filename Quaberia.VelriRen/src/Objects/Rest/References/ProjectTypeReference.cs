/*
 * Points to a project type, with a ProjectType record slot.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class ProjectTypeReference : BaseFetchableReference<ProjectType> { }
}
