/*
 * Lets a dashboard element hold a connection of one chosen type.
 */
namespace Quaberia.Dashboards.Core.Interfaces {
    public interface IConnectionDashboardElement<T>
        where T : Quaberia.Core.Connections.Connection {
        T Connection { get; set; }
    }
}
