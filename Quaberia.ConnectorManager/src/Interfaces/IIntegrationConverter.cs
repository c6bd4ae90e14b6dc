namespace Quaberia.ConnectorManager.Interfaces
{
    /// <summary>
    /// Rewrites an integration (the text of a workflow file) for a new version of its connector.
    /// </summary>
    public interface IIntegrationConverter
    {
        string Convert(string integration);
    }
}
