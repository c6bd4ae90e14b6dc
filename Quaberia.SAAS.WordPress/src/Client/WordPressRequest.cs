namespace Quaberia.SAAS.WordPress.Client
{
    using RestSharp;

    /// <summary>
    ///     Contains information for an individual WordPress API request.
    /// </summary>
    public class WordPressRequest : RestRequest
    {
        /// <summary>
        ///     The namespace to make the request to.
        /// </summary>
        public string Namespace { get; set; }

        /// <inheritdoc cref="WordPressRequest" />
        public WordPressRequest()
        {
            // Every request body is serialised as JSON, so callers that add a body do not need to
            // set the format themselves.
            RequestFormat = DataFormat.Json;
        }
    }
}
