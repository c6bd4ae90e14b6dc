namespace Quaberia.SAAS.WordPress.Client.Objects
{
    using System;
    using System.Xml.Serialization;
    using Core.Objects;
    using Interface;
    using Newtonsoft.Json;

    /// <summary>
    ///     Represents a comment in WordPress.
    /// </summary>
    public class Comment : BaseWordPressObject, IHasDate
    {
        /// <summary>
        ///     The id of the author.
        /// </summary>
        [XmlIgnore]
        [JsonProperty("author")]
        public int? author_id
        {
            // The JSON author field is a bare id, while XML carries the full author object; this
            // property bridges the two shapes over the same backing field.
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
                // Setting an id replaces any fully loaded author with a stub holding only the id,
                // so details loaded earlier are lost.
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
        ///     The author of the comment.
        /// </summary>
        [JsonIgnore]
        public User author { get; set; }

        /// <summary>
        ///     The email address of the author.
        /// </summary>
        public string author_email { get; set; }

        /// <summary>
        ///     The IP address of the author.
        /// </summary>
        public string author_ip { get; set; }

        /// <summary>
        ///     The name of the author.
        /// </summary>
        public string author_name { get; set; }

        /// <summary>
        ///     The website of the author (if specified).
        /// </summary>
        public string author_url { get; set; }

        /// <summary>
        ///     The user agent of the author.
        /// </summary>
        public string author_user_agent { get; set; }

        /// <summary>
        ///     The content of the comment.
        /// </summary>
        public Text content { get; set; }

        /// <summary>
        ///     The date the comment was created in the website's timezone.
        /// </summary>
        public DateTime? date { get; set; }

        /// <summary>
        ///     The date the comment was created in GMT.
        /// </summary>
        public DateTime? date_gmt { get; set; }

        /// <summary>
        ///     Represents comments that have been flagged as spam.
        /// </summary>
        public int? karma { get; set; }

        /// <summary>
        ///     The link to the comment.
        /// </summary>
        public string link { get; set; }

        /// <summary>
        ///     The id of the comments parent.
        /// </summary>
        [XmlIgnore]
        [JsonProperty("parent")]
        public int? parent_id
        {
            // The API sends the parent comment as an id; reading it from a parent whose id is null
            // gives null, just as when there is no parent.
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
                // A parent id builds a stub comment with only its id set, and a null clears the
                // parent.
                if (value.HasValue)
                {
                    parent = new Comment { id = value };
                }
                else
                {
                    parent = null;
                }
            }
        }

        /// <summary>
        ///     The comment's parent.
        /// </summary>
        [JsonIgnore]
        public Comment parent { get; set; }

        /// <summary>
        ///     The id of the post this comment is associated with.
        /// </summary>
        [XmlIgnore]
        [JsonProperty("post")]
        public int? post_id
        {
            // The post is exchanged with the API as an id but kept as a Post object so the XML
            // output can hold the full post.
            get
            {
                if (post != null)
                {
                    return post.id;
                }

                return null;
            }
            set
            {
                // Assigning an id always swaps in a new stub post, dropping any other post fields
                // already present.
                if (value.HasValue)
                {
                    post = new Post { id = value };
                }
                else
                {
                    post = null;
                }
            }
        }

        /// <summary>
        ///     The post the comment has been made on.
        /// </summary>
        [JsonIgnore]
        public Post post { get; set; }

        /// <summary>
        ///     The status of the comment.
        /// </summary>
        public string status { get; set; }

        /// <summary>
        ///     The type of comment.
        /// </summary>
        public string type { get; set; }

        /// <summary>
        ///     A dictionary of author ids and the urls of their avatars.
        /// </summary>
        public SerializableDictionary<int, string> author_avatar_urls { get; set; }
    }
}
