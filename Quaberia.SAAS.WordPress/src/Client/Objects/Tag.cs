namespace Quaberia.SAAS.WordPress.Client.Objects
{
    using Interface;

    /// <summary>
    ///     Represents a tag in WordPress.
    /// </summary>
    public class Tag : BaseWordPressObject, IHasSlug
    {
        /// <summary>
        ///     The number of posts assigned to the tag.
        /// </summary>
        public int? count { get; set; }

        /// <summary>
        ///     The description of the tag.
        /// </summary>
        public string description { get; set; }

        /// <summary>
        ///     The URL to view the tag on the public website.
        /// </summary>
        public string link { get; set; }

        /// <summary>
        ///     The name of the tag.
        /// </summary>
        public string name { get; set; }

        /// <summary>
        ///     The slug associated with the tag.
        /// </summary>
        public string slug { get; set; }

        /// <summary>
        ///     The taxonomy the tag belongs to.
        /// </summary>
        public string taxonomy { get; set; }
    }
}
