namespace Quaberia.ConnectorManager.Model
{
    /// <summary>
    /// One version of a connector for a country.
    /// </summary>
    public class Version : Installer
    {
        public double Number { get; set; }

        /// <summary>
        /// The text that names this version in the type names of an integration, replaced by the
        /// new version's when integrations are upgraded.
        /// </summary>
        public string SearchTerm { get; set; }
    }
}
