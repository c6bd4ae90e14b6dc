namespace Quaberia.SAAS.ShipStation
{
    /// <summary>
    /// Setting categories shared by the tasks.
    /// </summary>
    internal static class ConnectorConstants
    {
        internal const string ExportSettings = "Export Settings";
    }

    /// <summary>
    /// Task library groups the tasks are listed under.
    /// </summary>
    internal static class TaskGroupNames
    {
        internal const string Workflow = "Workflow";
    }
}
