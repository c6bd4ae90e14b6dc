namespace Quaberia.SAAS.WordPress.Client.Objects
{
    using System;
    using System.Xml.Serialization;
    using Interface;
    using Newtonsoft.Json;

    /// <summary>
    ///     Represents a page in WordPress.
    /// </summary>
    public class Page : BaseWordPressObject, IHasDate, IHasSlug
    {
        /// <summary>
        ///     The date the page was created in the time zone of the site.
        /// </summary>
        public DateTime? date { get; set; }

        /// <summary>
        ///     The date the page was created in GMT.
        /// </summary>
        public DateTime? date_gmt { get; set; }

        /// <summary>
        ///     The Page's GUID.
        /// </summary>
        public Text guid { get; set; }

        /// <summary>
        ///     The URL to the Page on the WordPress site.
        /// </summary>
        public string link { get; set; }

        /// <summary>
        ///     The date the page was last modified in the time zone of the site.
        /// </summary>
        public DateTime? modified { get; set; }

        /// <summary>
        ///     The date the page was last modified in GMT.
        /// </summary>
        public DateTime? modified_gmt { get; set; }

        /// <summary>
        ///     The password of the page.
        /// </summary>
        public string password { get; set; }

        /// <summary>
        ///     The slug of the page.
        /// </summary>
        public string slug { get; set; }

        /// <summary>
        ///     The status of the page.
        /// </summary>
        public string status { get; set; }

        /// <summary>
        ///     The type of the page.
        /// </summary>
        public string type { get; set; }

        /// <summary>
        ///     The ID of the parent page.
        /// </summary>
        [XmlIgnore]
        [JsonProperty("parent")]
        public int? parent_id
        {
            // The API exchanges the parent page as an id, while XML output carries the parent as a
            // nested Page.
            get
            {
                if (parent != null)
                {
                    return parent.id;
                }

                return null;
            }
            set
            {
                // An id sets a stub Page holding only that id, and a null removes the parent.
                if (value.HasValue)
                {
                    parent = new Page { id = value };
                }
                else
                {
                    parent = null;
                }
            }
        }

        /// <summary>
        ///     The page's parent.
        /// </summary>
        [JsonIgnore]
        public Page parent { get; set; }

        /// <summary>
        ///     The page's title.
        /// </summary>
        public Text title { get; set; }

        /// <summary>
        ///     The page's content.
        /// </summary>
        public Text content { get; set; }

        /// <summary>
        ///     The ID of the page's author.
        /// </summary>
        [XmlIgnore]
        [JsonProperty("author")]
        public int? author_id
        {
            // Maps the numeric author field of the API onto the author object used for XML output.
            get
            {
                if (author != null)
                {
                    return author.id;
                }

                return null;
            }
            set
            {
                // Writing an id always discards the current author object and keeps only the id.
                if (value.HasValue)
                {
                    author = new User { id = value };
                }
                else
                {
                    author = null;
                }
            }
        }

        /// <summary>
        ///     The page's author.
        /// </summary>
        [JsonIgnore]
        public User author { get; set; }

        /// <summary>
        ///     The page's excerpt.
        /// </summary>
        public Text excerpt { get; set; }

        /// <summary>
        ///     The featured media associated with the page.
        /// </summary>
        public int? featured_media { get; set; }

        /// <summary>
        ///     The page's comment status.
        /// </summary>
        public string comment_status { get; set; }

        /// <summary>
        ///     The page's ping status.
        /// </summary>
        public string ping_status { get; set; }

        /// <summary>
        ///     The page's menu order.
        /// </summary>
        public int? menu_order { get; set; }

        /// <summary>
        ///     The template used by the page.
        /// </summary>
        public string template { get; set; }
    }
}
