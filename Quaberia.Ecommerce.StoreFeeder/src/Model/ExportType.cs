namespace Quaberia.Ecommerce.StoreFeeder.Model
{
    /// <summary>
    /// Which records a paginated export asks for: all of them, those created since a date, or
    /// those whose status changed since a date.
    /// </summary>
    public enum ExportType
    {
        All,
        New,
        Modified
    }
}
