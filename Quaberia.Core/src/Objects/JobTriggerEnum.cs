/*
 * How a job was started: unknown, by hand or on a schedule.
 */
namespace Quaberia.Core.Objects
{
    public enum JobTriggerEnum
    {
        Unknown,
        Manual,
        Schedule
    }
}
