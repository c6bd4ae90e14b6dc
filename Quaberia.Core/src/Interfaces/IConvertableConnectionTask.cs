/*
 * Exposes a task's typed ConnectionPointer for a given Connection subtype, readable and
 * replaceable.
 */
namespace Quaberia.Core.Interfaces
{
    using Quaberia.Core.Connections;

    public interface IConvertableConnectionTask<T> where T : Connection
    {
        ConnectionPointer<T> ConnectionPointer { get; set; }
    }
}
