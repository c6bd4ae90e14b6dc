namespace Quaberia.SAAS.WordPress.Client.Objects
{
    /// <summary>
    ///     Represents a link within the response.
    /// </summary>
    public class Link
    {
        /// <summary>
        ///     The taxonomy the link is for.
        /// </summary>
        public string taxonomy { get; set; }

        /// <summary>
        ///     Whether the link is embeddable.
        /// </summary>
        public bool? embedable { get; set; }

        /// <summary>
        ///     The link.
        /// </summary>
        public string href { get; set; }

        /// <summary>
        ///     Whether the link is templated.
        /// </summary>
        public bool? templated { get; set; }
    }
}
