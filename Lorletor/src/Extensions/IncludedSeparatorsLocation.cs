/*
 * Two choices for where included separators go: own token, appended.
 */
namespace Lorletor.Extensions
{
    public enum IncludedSeparatorsLocation
    {
        SeparateToken,
        AppendedToTokens
    }
}
