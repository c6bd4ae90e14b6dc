/*
 * Converts between ManagedSettingTypeEnum and its display strings in both directions. Both
 * switches share the same two constants, so converting a value to its name and back returns the
 * original value. Any other enum value, and any unmatched string, throws ArgumentException.
 */
using System;
using System.Threading.Tasks;

namespace Quaberia.Tasks.Objects
{
    public static class ManagedSettingTypeEnumExtensions
    {
        private const string TaskSetting = "Task Setting";

        private const string WorkflowVariable = "Workflow Variable";

        public static string ToFriendlyName(this ManagedSettingTypeEnum managedSettingType)
        {
            switch (managedSettingType)
            {
                case ManagedSettingTypeEnum.TaskSetting:
                    return TaskSetting;
                case ManagedSettingTypeEnum.WorklowVariable:
                    return WorkflowVariable;

                default:
                    throw new ArgumentException($"No friendly name defined for ManagedSettingTypeEnum.{managedSettingType}");
            }
        }

        public static ManagedSettingTypeEnum ToManagedSettingTypeEnum(this string managedSettingType)
        {
            // Matching is exact and case-sensitive, so "task setting" or a null string falls
            // through to the default branch and throws.
            switch (managedSettingType)
            {
                case TaskSetting:
                    return ManagedSettingTypeEnum.TaskSetting;
                case WorkflowVariable:
                    return ManagedSettingTypeEnum.WorklowVariable;

                default:
                    throw new ArgumentException($"The name '{managedSettingType}' is not recognised");
            }
        }
    }
}
