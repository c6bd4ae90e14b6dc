namespace Quaberia.Core.Interfaces
{
    using System.Data;
    using Quaberia.Core.Connections;

    /// <summary>
    /// Defines the contract for any entity that has knowledge of dynamic options for a specific connection
    /// </summary>
    public interface IDynamicOptionProvider<TConnection> where TConnection : Connection
    {
        /// <summary>
        /// Returns the options
        /// </summary>
        DataTable GetOptions(TConnection connection);
    }
}
