/*
 * Outcome of storing a setting: inserted, updated, or left unchanged.
 */
namespace Quaberia.Settings.Objects
{
    public enum SetSettingResultEnum
    {
        NoChange,
        Inserted,
        Updated
    }
}
