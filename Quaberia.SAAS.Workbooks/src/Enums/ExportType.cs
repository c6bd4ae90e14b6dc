/*
 * Chooses whether an export takes new, modified or all records.
 */
namespace Quaberia.SAAS.Workbooks.Enums
{
    public enum ExportType
    {
        New,
        Modified,
        All
    }
}
