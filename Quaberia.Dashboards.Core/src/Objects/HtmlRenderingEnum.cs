namespace Quaberia.Dashboards.Core.Objects {
    /// <summary>
    /// Where the dashboard page is rendered: Local or Server.
    /// </summary>
    public enum HtmlRenderingEnum {
        /// <summary>
        /// The local
        /// </summary>
        Local,

        /// <summary>
        /// The server
        /// </summary>
        Server
    }
}
