/*
 * Three severity levels whose numeric values, 0 to 2, rise with severity.
 */
namespace Quaberia.VelriRen.Objects.Rest
{
    public enum SeverityEnum
    {
        Low,
        Medium,
        High
    }
}
