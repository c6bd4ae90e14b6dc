/*
 * Enabled flag with explicit int values, Disabled 0 and Enabled 1.
 */
namespace Quaberia.Core.Objects
{
    public enum RepositoryEnabledEnum : int
    {
        Disabled = 0,
        Enabled = 1,
    }
}
