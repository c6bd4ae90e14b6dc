/*
 * Three export modes, numbered 0 to 2; default(ExportType) is New.
 */
namespace Quaberia.ERP.SageIntacct.Enums
{
    public enum ExportType
    {
        New,
        Modified,
        All
    }
}
