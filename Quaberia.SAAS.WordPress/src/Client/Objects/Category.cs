namespace Quaberia.SAAS.WordPress.Client.Objects
{
    using System.Xml.Serialization;
    using Interface;

    /// <summary>
    ///     Represents a category in WordPress.
    /// </summary>
    public class Category : BaseWordPressObject, IHasSlug
    {
        /// <summary>
        ///     The number of posts that are assigned to the category.
        /// </summary>
        public int? count { get; set; }

        /// <summary>
        ///     The description of the category.
        /// </summary>
        public string description { get; set; }

        /// <summary>
        ///     The link to view the category on the public website.
        /// </summary>
        public string link { get; set; }

        /// <summary>
        ///     The name of the category.
        /// </summary>
        public string name { get; set; }

        /// <summary>
        ///     The slug of the category.
        /// </summary>
        public string slug { get; set; }

        /// <summary>
        ///     The taxonomy of the category.
        /// </summary>
        public string taxonomy { get; set; }

        /// <summary>
        ///     The id of the parent category.
        /// </summary>
        public int? parent { get; set; }
    }
}
