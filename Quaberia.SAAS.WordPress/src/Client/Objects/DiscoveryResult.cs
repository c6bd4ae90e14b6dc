namespace Quaberia.SAAS.WordPress.Client.Objects
{
    using System.Collections.Generic;

    /// <summary>
    ///     Contains the details of a WordPress site during discovery.
    /// </summary>
    public class DiscoveryResult
    {
        /// <summary>
        ///     Indicates whether the website has a valid WordPress Api.
        /// </summary>
        public bool HasWordpressApi { get; set; }

        /// <summary>
        ///     The Url to the website's WordPress Api.
        /// </summary>
        public string ApiUrl { get; set; }

        /// <summary>
        ///     A list of namespaces supported by the WordPress Api.
        /// </summary>
        public List<string> Namespaces { get; set; }

        /// <inheritdoc cref="DiscoveryResult" />
        public DiscoveryResult()
        {
            // Starts empty so discovery can add namespaces without a null check, and callers
            // always get a list.
            Namespaces = new List<string>();
        }
    }
}
