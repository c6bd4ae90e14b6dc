/*
 * Points to an activity type, optionally carrying the ActivityType record.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class ActivityTypeReference : BaseFetchableReference<ActivityType> { }
}
