using System;

namespace Quaberia.Internet.Email.Validation
{
    /// <summary>
    /// Enum returned from class SocketUtilities
    /// </summary>
    public enum SocketResponse
    {
        /// <summary>
        /// If a method in SocketUtilities gets a hold of an
        /// unitialized Socket object.
        /// </summary>
        SOCKET_NOT_INITIALIZED = -5,
        /// <summary>
        /// Socket is either not accepting connections, or 
        /// has not sent successful connection packets.
        /// </summary>
        SOCKET_NOT_CONNECTED = -4,
        /// <summary>
        /// Indicates that a particular SocketUtilities method has been successful.
        /// </summary>
        SUCCESS = -3,
    }
}
