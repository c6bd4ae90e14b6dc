namespace Quaberia.SAAS.WordPress.Client.Objects
{
    /// <summary>
    ///     Represents a piece of text containing html.
    /// </summary>
    public class Text
    {
        /// <summary>
        ///     The raw, unformatted html.
        /// </summary>
        public string raw { get; set; }

        /// <summary>
        ///     The formatted html.
        /// </summary>
        public string rendered { get; set; }
    }
}
