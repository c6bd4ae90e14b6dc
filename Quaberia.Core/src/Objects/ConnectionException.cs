using System;
using Quaberia.Core.Connections;

namespace Quaberia.Core.Objects
{
	/// <summary>
	/// Thrown when a connection cannot be used (invalid details, refused or expired credentials);
	/// it carries the connection so a failure report can name it.
	/// </summary>
	public class ConnectionException : Exception
	{
		public Connection Connection { get; private set; }

		public ConnectionException(string message, Connection connection) : base(message)
		{
			Connection = connection;
		}
	}
}
