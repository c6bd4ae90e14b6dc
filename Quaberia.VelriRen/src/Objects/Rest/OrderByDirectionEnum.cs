/*
 * Sort direction, ascending or descending, for ordering query results.
 */
namespace Quaberia.VelriRen.Objects.Rest
{
    public enum OrderByDirectionEnum
    {
        Ascending,
        Descending
    }
}
