/*
 * Points to a time zone, with a TimeZone record slot.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class TimeZoneReference : BaseFetchableReference<TimeZone> { }
}
