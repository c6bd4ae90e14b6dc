using Quaberia.ConnectorManager.Interfaces;

namespace Quaberia.ConnectorManager.IntegrationConverters
{
    /// <summary>
    /// Points an integration's Sage 50 tasks and connections at another version of the connector:
    /// the old version's search term in their type names becomes the new one's.
    /// </summary>
    public abstract class Sage50IntegrationConverter : IIntegrationConverter
    {
        private readonly string _oldSearchTerm;
        private readonly string _newSearchTerm;

        protected Sage50IntegrationConverter(string oldSearchTerm, string newSearchTerm)
        {
            _oldSearchTerm = oldSearchTerm;
            _newSearchTerm = newSearchTerm;
        }

        public string Convert(string integration)
        {
            return integration.Replace(_oldSearchTerm, _newSearchTerm);
        }
    }

    /// <summary>Upgrades integrations of Sage 50 Canada.</summary>
    public class Sage50CAIntegrationConverter : Sage50IntegrationConverter
    {
        public Sage50CAIntegrationConverter(string oldSearchTerm, string newSearchTerm) : base(oldSearchTerm, newSearchTerm)
        {
        }
    }

    /// <summary>Upgrades integrations of Sage 50 US.</summary>
    public class Sage50USIntegrationConverter : Sage50IntegrationConverter
    {
        public Sage50USIntegrationConverter(string oldSearchTerm, string newSearchTerm) : base(oldSearchTerm, newSearchTerm)
        {
        }
    }
}
