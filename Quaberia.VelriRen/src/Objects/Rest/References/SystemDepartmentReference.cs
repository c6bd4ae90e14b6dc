/*
 * Points to a system department, typed to SystemDepartment.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class SystemDepartmentReference : BaseFetchableReference<SystemDepartment> { }
}
