namespace Quaberia.Core.Interfaces
{
    using System.Drawing;
    using Quaberia.Core.Connections;

    /// <summary>
    /// Contract for a UI that edits a connection.
    /// </summary>
    public interface IConnectionEditor
    {
        /// <summary>
        /// Connection
        /// </summary>
        Connection Connection { get; set; }

        /// <summary>
        /// Message
        /// </summary>
        string Message { get; }

        /// <summary>
        /// Logo
        /// </summary>
        Bitmap Logo { get; }
    }
}
