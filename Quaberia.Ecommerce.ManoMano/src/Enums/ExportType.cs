/*
 * Chooses how exports filter records: by creation date, modification date, or not at all.
 */
namespace Quaberia.Ecommerce.ManoMano.Enums
{
    #pragma warning disable CS1591
    public enum ExportType
    {
        CreatedSince,
        ModifiedSince,
        All
    }
    #pragma warning restore CS1591
}
