namespace Quaberia.SAAS.WordPress.Interface
{
    /// <summary>
    ///     Represents an object to export that has a property slug.
    /// </summary>
    public interface IHasSlug
    {
        /// <summary>
        ///     The slug of the record.
        /// </summary>
        string slug { get; set; }
    }
}
