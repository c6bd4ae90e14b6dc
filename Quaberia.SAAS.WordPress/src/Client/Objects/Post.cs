namespace Quaberia.SAAS.WordPress.Client.Objects
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using Interface;
    using Newtonsoft.Json;

    /// <summary>
    ///     Represents a post in WordPress.
    /// </summary>
    public class Post : BaseWordPressObject, IHasDate, IHasSlug
    {
        /// <summary>
        ///     The URL to the post on the WordPress site.
        /// </summary>
        public string link { get; set; }

        /// <summary>
        ///     The date the post was created in the time zone of the site.
        /// </summary>
        public DateTime? date { get; set; }

        /// <summary>
        ///     The date the post was created in GMT.
        /// </summary>
        public DateTime? date_gmt { get; set; }

        /// <summary>
        ///     The date the post was last modified in the time zone of the site.
        /// </summary>
        public DateTime? modified { get; set; }

        /// <summary>
        ///     The date the post was last modified in GMT.
        /// </summary>
        public DateTime? modified_gmt { get; set; }

        /// <summary>
        ///     The password of the post.
        /// </summary>
        public string password { get; set; }

        /// <summary>
        ///     The slug of the post.
        /// </summary>
        public string slug { get; set; }

        /// <summary>
        ///     The status of the post.
        /// </summary>
        public string status { get; set; }

        /// <summary>
        ///     The type of the post.
        /// </summary>
        public string type { get; set; }

        /// <summary>
        ///     The title of the post.
        /// </summary>
        public Text title { get; set; }

        /// <summary>
        ///     The content of the post.
        /// </summary>
        public Text content { get; set; }

        /// <summary>
        ///     The ID of the post's author.
        /// </summary>
        [XmlIgnore]
        [JsonProperty("author")]
        public int? author_id
        {
            // The API sends the author as an id; XML output carries the User object instead, so
            // both views share this one field.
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
                // A new stub User replaces any existing author, so only the id survives a JSON
                // read.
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
        ///     The post's author.
        /// </summary>
        [JsonIgnore]
        public User author { get; set; }

        /// <summary>
        ///     The excerpt of the post.
        /// </summary>
        public Text excerpt { get; set; }

        /// <summary>
        ///     The featured media associated with the post.
        /// </summary>
        public int featured_media { get; set; }

        /// <summary>
        ///     The post's comment status.
        /// </summary>
        public string comment_status { get; set; }

        /// <summary>
        ///     The post's ping status.
        /// </summary>
        public string ping_status { get; set; }

        /// <summary>
        ///     The format of the post.
        /// </summary>
        public string format { get; set; }

        /// <summary>
        ///     Represents if the post is stickied.
        /// </summary>
        public bool? sticky { get; set; }

        /// <summary>
        ///     Gets a list of the ids of the post's categories.
        /// </summary>
        [XmlIgnore]
        [JsonProperty("categories")]
        public List<int> category_ids
        {
            // Categories with no id are skipped, so the list sent to the API can be shorter than
            // the categories list.
            get
            {
                if (categories != null)
                {
                    var ids = new List<int>();
                    foreach (var category in categories)
                    {
                        if (category.id.HasValue)
                        {
                            ids.Add(category.id.Value);
                        }
                    }

                    return ids;
                }

                // Null rather than an empty list when no categories are set.
                return null;
            }
            set
            {
                // A null value here throws in the foreach; an empty list leaves the post with no
                // categories.
                categories = new List<Category>();
                foreach (var id in value)
                {
                    categories.Add(new Category { id = id });
                }
            }
        }

        /// <summary>
        ///     The categories assigned to the post.
        /// </summary>
        [JsonIgnore]
        public List<Category> categories { get; set; }

        /// <summary>
        ///     Gets a list of the ids of the post's tags.
        /// </summary>
        [XmlIgnore]
        [JsonProperty("tags")]
        public List<int> tag_ids
        {
            // Tags without an id are left out of the ids sent to the API.
            get
            {
                if (tags != null)
                {
                    var ids = new List<int>();
                    foreach (var tag in tags)
                    {
                        if (tag.id.HasValue)
                        {
                            ids.Add(tag.id.Value);
                        }
                    }

                    return ids;
                }

                return null;
            }
            set
            {
                // The tag list is always rebuilt from ids, replacing any tag objects already
                // loaded; a null value throws.
                tags = new List<Tag>();
                foreach (var id in value)
                {
                    tags.Add(new Tag { id = id });
                }
            }
        }

        /// <summary>
        ///     The tags assigned to the post.
        /// </summary>
        [JsonIgnore]
        public List<Tag> tags { get; set; }
    }
}
