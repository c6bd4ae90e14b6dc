/*
 * Points to a system location, typed to SystemLocation.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class SystemLocationReference : BaseFetchableReference<SystemLocation> { }
}
