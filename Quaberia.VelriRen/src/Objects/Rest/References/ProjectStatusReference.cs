/*
 * Points to a project status, with a ProjectStatus record slot.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class ProjectStatusReference : BaseFetchableReference<ProjectStatus> { }
}
