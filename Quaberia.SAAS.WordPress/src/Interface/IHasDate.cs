namespace Quaberia.SAAS.WordPress.Interface
{
    using System;

    /// <summary>
    ///     Represents an object to export that has a property date.
    /// </summary>
    public interface IHasDate
    {
        /// <summary>
        ///     The date of the record.
        /// </summary>
        DateTime? date { get; set; }
    }
}
