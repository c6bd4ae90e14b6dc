namespace Quaberia.Tasks.Objects
{
    /// <summary>
    /// What a managed setting points at: a setting of a child task, or a workflow variable.
    /// </summary>
    public enum ManagedSettingTypeEnum
    {
        TaskSetting,
        WorklowVariable
    }
}
