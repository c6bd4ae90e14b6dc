/*
 * Points to a time entry, with a TimeEntry record slot.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class TimeEntryReference : BaseFetchableReference<TimeEntry> { }
}
