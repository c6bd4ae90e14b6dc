/*
 * Reminder reference limited to id, name and metadata, no record.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class ReminderReference : BaseReference { }
}
