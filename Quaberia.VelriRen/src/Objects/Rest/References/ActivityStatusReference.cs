/*
 * Points to an activity status by id and name, typed ActivityStatus.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class ActivityStatusReference : BaseFetchableReference<ActivityStatus> { }
}
