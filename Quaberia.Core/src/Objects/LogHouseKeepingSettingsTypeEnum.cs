/*
 * Log clean-up mode: off, or limited by job count or day count.
 */
namespace Quaberia.Core.Objects
{
    public enum LogHouseKeepingSettingsTypeEnum
    {
        NotEnabled,

        NumberOfJobs,

        NumberOfDays
    }
}
