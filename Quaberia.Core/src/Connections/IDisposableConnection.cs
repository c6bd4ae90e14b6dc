namespace Quaberia.Core.Connections
{
    using System;

    /// <summary>
    /// A connection that holds resources, such as an open session, which its user releases with
    /// Dispose once it is done with the connection.
    /// </summary>
    public interface IDisposableConnection : IDisposable
    {
    }
}
