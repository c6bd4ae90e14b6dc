/*
 * Choice between exporting all records or only modified ones; All is the default.
 */
namespace Quaberia.Ecommerce.Bluepark.Enums
{
    public enum ExportType
    {
        All,
        Modified
    }
}
